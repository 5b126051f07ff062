/*
 * Keeps the editable copy of a production state machine: a header, tag settings and an ordered
 * list of top-level containers, each mirrored as a step in the ProductionController singleton.
 * Adding, removing, reordering and clearing containers update both the local list and the
 * controller. The first container in the list is kept marked Main and the others Parallel. Saving
 * pushes this object into the controller and lets the controller write the file. Opening does the
 * reverse: it loads through the controller, then copies the controller's state back here with
 * getFromProductionController. Container keys come from a local counter whose values are checked
 * for uniqueness against the controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth;
using LanlaDor.Model.Production;
using System.Xml.Serialization;
using LanlaDor.Controller.StateMachineUpdate;
using System.IO;
using LanlaDor.Controller.StateMachine.Common;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas;
using LanlaDor.Controller;

namespace LanlaDor.Controller.StateMachine
{
    public class StateMachine
    {
        private StateMachineHeader m_smHeader = new StateMachineHeader();
        private List<string> m_lstrRecord = new List<string>();
        private JalnotorTagTechno m_eTechno;
        /// <summary>
        /// Counter behind getAbsoluteId. It only grows until reInitAbsoluteId sets it back to zero,
        /// and the first id after that is 1.
        /// </summary>
        private uint m_uiAbsCounter;
        private TagIncrementalEntries m_tagIncrementalEntries= new TagIncrementalEntries();

        private string m_strVersionFirmware = string.Empty;
        private List<EnuTagBleFormat> m_tagFormat = new List<EnuTagBleFormat>();
        private List<EnuTagWleFormat> m_tagWleFormat = new List<EnuTagWleFormat>();
        private List<EnuTagRole> m_tagRoles = new List<EnuTagRole>();

        // Liste de container
        private List<StateMachineContainer> containers = new List<StateMachineContainer>();

        /// <summary>
        /// Number of StateMachineItem steps found in the controller, recomputed by
        /// getFromProductionController. Apart from that method, only the INumberSmi setter changes
        /// it.
        /// </summary>
        private int m_iNumberSmi;

        /// <summary>
        /// Increments before returning, so from a fresh or reset counter the ids run 1, 2, 3. The
        /// id itself is not checked for uniqueness; addNewContainer does that.
        /// </summary>
        public uint getAbsoluteId()
        {
            return (++m_uiAbsCounter);
        }

        /// <summary>
        /// After a reset, new ids can repeat earlier ones. addNewContainer handles this by skipping
        /// any key the controller already holds.
        /// </summary>
        public void reInitAbsoluteId()
        {
            m_uiAbsCounter = 0;
        }

        public StateMachineHeader Header
        {
            get { return m_smHeader; }
            set { m_smHeader = value; }
        }


        // La liste des containers
        public List<StateMachineContainer> Containers
        {
            get { return containers; }
            set { containers = value; }
        }

        public int NumberContainers
        {
            get
            {
                return containers.Count;
            }
        }

        public TagIncrementalEntries TagIncrementalEntries
        {
            get {  return m_tagIncrementalEntries; }
            set { m_tagIncrementalEntries = value; }
        }

        public JalnotorTagTechno ETechno
        {
            get
            {
                return m_eTechno;
            }
            set
            {
                m_eTechno = value;
            }
        }

        public List<EnuTagBleFormat> TagFormat 
        { 
            get 
            { 
                return m_tagFormat; 
            } 
            set
            {
                m_tagFormat = value;
            }
        }

        public List<EnuTagWleFormat> TagWleFormat 
        { 
            get 
            { 
                return m_tagWleFormat; 
            } 
            set
            {
                m_tagWleFormat = value;
            }
        }

        public string StrVersionFirmware
        {
            get
            {
                return m_strVersionFirmware;
            }
            set
            {
                m_strVersionFirmware = value;
            }
        }

        public List<string> LstrRecord 
        {
            get
            {
                return m_lstrRecord;
            }
            set
            {
                m_lstrRecord = value;
            }
        }

        public List<EnuTagRole> TagRoles
        {
            get
            {
                return m_tagRoles;
            }
            set
            {
                m_tagRoles = value;
            }
        }

        public int INumberSmi 
        {   
            get
            {
                return m_iNumberSmi;
            }
            set
            {
                m_iNumberSmi = value;
            }
        }

        public StateMachine()
        {

        }

        /// <summary>
        /// Ajoute un nouveau container à la machine à état.
        /// </summary>
        /// <param name="item">Nouvel élément de de type StateMachineContainer</param>
        public void addNewContainer(StateMachineContainer item)
        {
            string strKey=string.Empty; 

            // Draws ids until the controller reports the key as unused. For example, with the
            // counter at 4 and key "5" already taken, it tries "5", then "6", and keeps the first
            // free one.
            do
            {
                strKey=getAbsoluteId().ToString();     
            }
            while (!ProductionController.getInstance().checkKeyUnicity(strKey));

            // Marks the item as a top-level container at depth 0, so it is typed Container both as
            // a step and as an action.
            item.StrKey = strKey;
            item.ETypeStep = EnuStateMachineStepsAvailable.Container;
            item.EStepAction = EnuTagTransformation.Container;
            item.IDepth=0;  // Container de niveau pricnipal

            //  Affectation de la variable ParallelStateMachine (On limite à 2 bras)
            item.EParallelStateMachine = (containers.Count() == 0) ? EnuParallelStateMachine.Main : EnuParallelStateMachine.Parallel;

            // The item goes into both the local list and the controller. The first one added to an
            // empty list is Main, and any later one is Parallel.
            containers.Add(item);
            ProductionController.getInstance().addStep(item);
        }

        /// <summary>
        /// Supprime le container de la machine à état à partir de l'index.
        /// </summary>
        /// <param name="key">Référence à supprimer </param>
        public void removeContainer(string key)
        {
            // An unknown key leaves both the list and the controller untouched.
            if (containers.Count() > 0)
            {
                // Boucle pour supprimer les steps

                foreach (StateMachineContainer item in containers)
                {
                    if (key == item.StrKey)
                    { 
                        // Returning right after Remove is required, because continuing the foreach
                        // over the changed list would throw InvalidOperationException.
                        containers.Remove(item);
                        ProductionController.getInstance().removeStep(key);

                        // Le premier container restant devient le container principal
                        if (containers.Count > 0 && containers[0].EParallelStateMachine != EnuParallelStateMachine.Main)
                        {
                            // When the removed container was first, the next one is promoted both
                            // here and on its controller step. For example, removing A from [A
                            // Main, B Parallel] leaves [B Main].
                            containers[0].EParallelStateMachine = EnuParallelStateMachine.Main;
                            if (ProductionController.getInstance().isStepKeyContained(containers[0].StrKey))
                                (ProductionController.getInstance().getStepFromKey(containers[0].StrKey) as StateMachineContainer).updateParallelStateMachine(EnuParallelStateMachine.Main);
                        }

                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Permet de décaler de 1 le rang en remontant le rang si possible.
        /// </summary>
        /// <param name="key">Référence de l'item à déplacer </param>
        public void moveUpContainer(string key)
        {
            // Stays 0 when the key is missing or already first, and the test below then skips the
            // move.
            int iIndex=0;
            if (containers.Count() > 0)
            {
                // Boucle permetmettant de récupérer l'index de la step à intervertir
                foreach (StateMachineContainer item in containers)
                {
                    if (key==item.StrKey)
                    {
                        iIndex = containers.IndexOf(item);
                        break;
                    }
                }
            }
            if(iIndex>0)
            {
                // The lower index is passed as indexB, so a move into first place reaches the
                // branch that re-marks Main and Parallel on the controller steps.
                Swap(containers, iIndex, iIndex - 1);
            }
        }

        /// <summary>
        /// Permet de décaler de 1 rang vers le bas, l'item fournir par son index si possible.
        /// </summary>
        /// <param name="key">Index de l'élément à déplacer</param>
        public void moveDownContainer(string key)
        {
            // Starts at Count so that a missing key fails the bound test below. The last item
            // can't move down either, since its index equals Count - 1.
            int iIndex=containers.Count;
            if (containers.Count() > 0)
            {
                foreach (StateMachineContainer item in containers)
                {
                    if (key == item.StrKey) 
                    { 
                        iIndex = containers.IndexOf(item);
                        break;
                    }
                }
            }
            if (iIndex < containers.Count - 1)
            {
                // Here too the lower index goes last. Moving the item at 0 down calls Swap(list,
                // 1, 0), which makes the former second item Main.
                Swap(containers, iIndex + 1, iIndex);
            }
        }

        // Méthode Helper pour effectuer une inversion de la ParallelStateMachine
        public static void Swap<T>(IList<T> list, int indexA, int indexB)
        {
            // Every element the swap touches must be a StateMachineContainer, because the as casts
            // below yield null for anything else.
            T tmp = list[indexA];
            list[indexA] = list[indexB];
            list[indexB] = tmp;

            // Swap parallel link
            (list[indexA] as StateMachineContainer).EParallelStateMachine = (indexA == 0) ? EnuParallelStateMachine.Main: EnuParallelStateMachine.Parallel;
            (list[indexB] as StateMachineContainer).EParallelStateMachine =(indexB == 0) ? EnuParallelStateMachine.Main: EnuParallelStateMachine.Parallel;

            // Controller steps are updated only when one side is position 0, since a swap further
            // down leaves both items Parallel. Keys the controller doesn't hold are skipped.
            if (indexA == 0)
            {
                if(ProductionController.getInstance().isStepKeyContained((list[indexA] as StateMachineContainer).StrKey))
                    (ProductionController.getInstance().getStepFromKey((list[indexA] as StateMachineContainer).StrKey) as StateMachineContainer).updateParallelStateMachine(EnuParallelStateMachine.Main);
                if (ProductionController.getInstance().isStepKeyContained((list[indexB] as StateMachineContainer).StrKey))
                    (ProductionController.getInstance().getStepFromKey((list[indexB] as StateMachineContainer).StrKey) as StateMachineContainer).updateParallelStateMachine(EnuParallelStateMachine.Parallel);                
            }
            else if (indexB == 0)
            {
                if (ProductionController.getInstance().isStepKeyContained((list[indexB] as StateMachineContainer).StrKey))
                    (ProductionController.getInstance().getStepFromKey((list[indexB] as StateMachineContainer).StrKey) as StateMachineContainer).updateParallelStateMachine(EnuParallelStateMachine.Main);
                if (ProductionController.getInstance().isStepKeyContained((list[indexA] as StateMachineContainer).StrKey))
                    (ProductionController.getInstance().getStepFromKey((list[indexA] as StateMachineContainer).StrKey) as StateMachineContainer).updateParallelStateMachine(EnuParallelStateMachine.Parallel);                
            }
        }

        /// <summary>
        /// Efface la liste de containers.
        /// </summary>
        public void clearContainers()
        {
            // Steps are removed from the controller before the list is cleared, because the keys
            // are read from the list itself.
            foreach(StateMachineContainer item in containers)
            {
                ProductionController.getInstance().removeStep(item.StrKey);
            }
            containers.Clear();
        }

        /// <summary>
        /// Met à jour le container choisi avec les données fournis par l'objet StateMachineConfiguration.
        /// </summary>
        /// <param name="key">Index du container à modifier.</param> 
        public bool updateContainer(string key, object sender)
        {
            // Returns false without changes for a key the controller doesn't hold. Otherwise
            // sender is handed to that step's setConfig, so what sender must be is up to that
            // step.
            if (!ProductionController.getInstance().isStepKeyContained(key)) 
                return false;
                        
            ProductionController.getInstance().getStepFromKey(key).setConfig(sender);
            
            return true;
        }

        /// <summary>
        /// Save la configuration dans un fichier xml de sauvegarde.
        /// </summary>
        /// <param name="folderPath">Chemin de sauvegarde sous forme de string.</param>
        /// <returns>Vrai si saving ok et faux si erreur</returns>
        public bool save(string folderPath)
        {
            // A missing folder makes the save fail; the folder is not created.
            if (!Directory.Exists(folderPath))
                return false;

            // The push comes before the name test, so the check below sees the header as copied
            // from this object.
            ProductionController.getInstance().updateFromStateMachine(this);

            // A null or empty state machine name stops the save with false.
            if((ProductionController.getInstance().Header.StrStateMachineName == null)||(ProductionController.getInstance().Header.StrStateMachineName.Equals(string.Empty)))
                return false;

            return ProductionController.getInstance().save(folderPath);
        }


        /// <summary>
        /// Open la configuration dans un fichier xml de sauvegarde.
        /// </summary>
        /// <param name="targetFile">Chemin de sauvegarde sous forme de string.</param>
        /// <returns>Vrai si saving ok et faux si erreur</returns>
        public bool open(string targetFile)
        {
            if (!File.Exists(targetFile))
                return false;

            // Loads into the controller first, and this object is refilled only if that succeeds.
            // A failed load leaves the state here as it was.
            if (!ProductionController.getInstance().open(targetFile))
                return false;

            return getFromProductionController();
        }


        /// <summary>
        /// Rempli la liste de container à partir de la production controller.
        /// </summary>
        public bool getFromProductionController()
        {
            try
            {
                m_smHeader = new StateMachineHeader(ProductionController.getInstance().Header);
                // The lists are rebuilt with new List<T>(...), so adding or removing entries here
                // does not change the controller's own lists.
                m_lstrRecord = new List<string>(ProductionController.getInstance().LstrRecords);
                m_eTechno = ProductionController.getInstance().ETechno;
                m_tagIncrementalEntries = new TagIncrementalEntries(ProductionController.getInstance().TagIncrementalEntries);
                m_tagFormat = new List<EnuTagBleFormat>(ProductionController.getInstance().TagFormat);
                m_tagWleFormat = new List<EnuTagWleFormat>(ProductionController.getInstance().TagWleFormat);
                m_strVersionFirmware = ProductionController.getInstance().StrVersionFirmware;
                m_tagRoles = new List<EnuTagRole>(ProductionController.getInstance().TagRoles);
                // Only primary steps that are StateMachineContainer are kept, in the order
                // getPrimarySteps returns them. Other primary step types are left out.
                containers.Clear();
                foreach(string item in ProductionController.getInstance().getPrimarySteps())
                {
                    if (ProductionController.getInstance().getStepFromKey(item) is StateMachineContainer)
                        this.containers.Add(ProductionController.getInstance().getStepFromKey(item) as StateMachineContainer);
                }

                // Counts every step key, not just the primary ones, whose step is a
                // StateMachineItem.
                m_iNumberSmi = 0;
                foreach(string item in ProductionController.getInstance().getStepsKey())
                {
                    if (ProductionController.getInstance().getStepFromKey(item) is StateMachineItem)
                        m_iNumberSmi++;
                }

                return true;
            }
            catch
            {
                // Any exception gives false, and fields already reassigned before it keep their
                // new values.
                return false;
            }

        }

    }

   
}
