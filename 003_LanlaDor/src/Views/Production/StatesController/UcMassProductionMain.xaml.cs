/*
 * Shows a mass-production run in a WPF panel: a title, a section with customer, order, user and
 * tag-count labels, a stack of progress bars with a counter text, and a stack of hardware tiles.
 * updateProgress is the entry point for a step key. It draws bars through updateProgressBar and
 * then remembers the step's parent key, so the next call for a step under a different parent first
 * redraws the parent's bar by recursion. Progress is counted by walking the steps of the parent
 * state-machine container from its first step; for batch containers the count is scaled by
 * rotations and tag batches. The theme applied last is kept and handed to hardware tiles added
 * afterwards, and both theme overloads end in the UITheme one.
 */
using LanlaDor.Configuration;
using System;
using System.Windows.Controls;
using System.Collections.Generic;
using SyvoMex.Model.Themes;
using SyvoMex.Interfaces;
using LanlaDor.Properties;
using BraviRen.Tools;
using BraviRen.Components.Basics;
using LanlaDor.Controller.StateMachineUpdate;
using LanlaDor.Model;
using LanlaDor.Controller;
using LanlaDor.Model.Production;
using LanlaDor.Model.Production.Groups;
using LanlaDor.Controller.Mapping;
using LanlaDor.Views.Production.Definition;

namespace LanlaDor.Views.Production.StatesController
{
    /// <summary>
    /// Logique d'interaction pour UcMassProductionMain.xaml
    /// </summary>
    public partial class UcMassProductionMain : UserControl, IUserControlBase, IUserTheme
    {
        /// <summary>
        /// le control se redimensionne dynamiquement pour un affichage homogène, toutefois un minimum doit être respecté pour l affichage du DisplaySectionName
        /// </summary>
        private const int I_MIN_WIDTH = 250;
        /// <summary>
        /// Parent key of the step last passed to updateProgress. It is empty until then, so the
        /// first step with a non-empty parent triggers a redraw of that parent's bar.
        /// </summary>
        private string m_oldParentKey = string.Empty;
        /// <summary>
        /// The four labels are created once and reused by every setMassProdcutionInformations call.
        /// As field initializers they exist before the constructor applies the theme to them.
        /// </summary>
        LabelizedLabel m_llCustomer = new LabelizedLabel();
        LabelizedLabel m_llOrder = new LabelizedLabel();
        LabelizedLabel m_llUser = new LabelizedLabel();
        LabelizedLabel m_llNumberTags = new LabelizedLabel();
        /// <summary>
        /// Copy of the last UITheme applied, given to each hardware tile that addHardware creates.
        /// It stays a default UITheme until the constructor applies the configured one.
        /// </summary>
        UITheme m_currentTheme = new UITheme();
        /// <summary>
        /// Default constructor.
        /// </summary>
        public UcMassProductionMain()
        {
            // Must run first, because the following steps use the named XAML elements such as
            // wTitle and the sections.
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }
        /// <summary>
        /// init
        /// </summary>
        public void initializeInternalComponents()
        {
            wTitle.setUnpinButtonVisible(false);
            wTitle.setPictogram(SyvoMex.Icons.SegeoPictogram.ProvisioningPackage);
            // Applies the user's configured theme; the UserTheme overload passes on its component
            // part.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }
        /// <summary>
        /// Inherited from the IUserControlBase() interface
        /// </summary>
        public void localizeComponents()
        {
           wTitle.setTitle(Properties.Resources.UcMassProductionMain_title);
           sectionMassProductionInformations.SectionTitle = Properties.Resources.UcMassProductionMain_section_title;
           sectionProgression.SectionTitle = Properties.Resources.UcMassProductionMain_section_progression;
           sectionHardwareState.SectionTitle = Properties.Resources.UcMassProductionMain_section_hardware;
        }
        /// <summary>
        /// met à jour la progreesion OF
        /// </summary>
        public void updateProgress(string strStepKey)
        {
            // Unknown keys and depth-0 steps are ignored, and m_oldParentKey is then left
            // unchanged.
            if (ProductionController.getInstance().isStepKeyContained(strStepKey))
            {
                if (ProductionController.getInstance().getStepFromKey(strStepKey).IDepth > 0)
                {
                    updateProgressBar(strStepKey);
                   // Stored only after drawing, since updateProgressBar compares against the
                   // previous parent to decide whether the parent's bar needs refreshing first.
                   m_oldParentKey = ProductionController.getInstance().getStepFromKey(strStepKey).StrKeyParent;
                }
            }
        }

        /// <summary>
        /// met à jour la partie graphique
        /// </summary>
        public void updateProgressBar(string strStepKey)
        {
            if (ProductionController.getInstance().isStepKeyContained(strStepKey))
            {
                if (ProductionController.getInstance().getStepFromKey(strStepKey).IDepth > 0)
                {
                    bool bNew = false;
                    // These defaults reduce a non-batch parent to position over allowed steps:
                    // batch size 1, no completed rotations and one tag give a denominator of
                    // uiAllowedState.
                    ulong iBatchSize = 1;
                    ulong iNumberOfState = 0;
                    ulong iNumberTag = 1;
                    double dRatio = 0;
                    string strKeyParentStep = ProductionController.getInstance().getStepFromKey(strStepKey).StrKeyParent;
                    int iProducDepth = ProductionController.getInstance().getStepFromKey(strStepKey).IDepth;
                    // The parent's bar is redrawn before this one when the parent changed since
                    // the last updateProgress. The recursive call reaches its own parent the same
                    // way and stops at a null or empty parent key, a missing step, or depth 0.
                    if (!m_oldParentKey.Equals(strKeyParentStep) && strKeyParentStep!=null && !strKeyParentStep.Equals(String.Empty))
                    {
                        //mettre à jour le parent
                        updateProgressBar(strKeyParentStep);
                    }
                    // A depth-1 step starts a fresh display by removing every bar, so deeper bars
                    // are recreated as their steps are reached.
                    if (1 == iProducDepth)
                    {
                        stackedProgression.Children.Clear();
                    }
                    ProgressBar pb = new ProgressBar();
                    foreach(Object obj in stackedProgression.Children)
                    {
                        // There is one bar per depth, found by the name progressN. bNew becomes
                        // true when a bar with that name already exists, and that bar is reused
                        // instead of the fresh one.
                        if (obj is ProgressBar && (obj as ProgressBar).Name.Equals("progress" + iProducDepth.ToString()))
                        {
                            pb = obj as ProgressBar;
                            bNew = true;
                            break;
                        }
                    }
                    if (!bNew)
                    {
                        pb.Name = "progress" + iProducDepth.ToString();
                        pb.Margin = new System.Windows.Thickness(10);
                        stackedProgression.Children.Add(pb);
                    }
           

                    //est ce que le parent est une machine d'état
                    if (ProductionController.getInstance().isStepKeyContained(strKeyParentStep) && ProductionController.getInstance().getStepFromKey(strKeyParentStep) as StateMachineContainer != null)
                    {
                        //on a trouvé le numéro d'itération
                        bool bFounded = false;
                        ulong iStepFounded = 0;
                        ulong uiAllowedState = 0;
                        // Counts only the parent's steps that the group controller allows to play.
                        // This count is both the walk limit and the number of steps per rotation
                        // in the ratio.
                        foreach(string strKeyStep in (ProductionController.getInstance().getStepFromKey(strKeyParentStep) as StateMachineContainer).getStepList())
                        {
                            if (GroupInfoController.getInstance().isStateMachinItemAllowedToPlay(ProductionController.getInstance().getStepFromKey(strKeyStep)))
                            {
                                //si l'item ne peut pas passer car il y a un mode maintenance on ne tient pas compte de l'état
                                uiAllowedState++;
                            }
                        }
                        string strCurrentStep = (ProductionController.getInstance().getStepFromKey(strKeyParentStep) as StateMachineContainer).getFirstStep();
                        // Walks the chain from the first step, at most uiAllowedState hops, to
                        // find the zero-based position of strStepKey. At each step it follows the
                        // first next key that belongs to the same parent. Example: chain A -> B ->
                        // C with all three allowed and strStepKey C gives iStepFounded 2.
                        for (; iStepFounded < uiAllowedState; iStepFounded++)
                        {
                            if (strCurrentStep.Equals(strStepKey))
                            {
                                bFounded = true;
                                break;
                            }
                            else if (ProductionController.getInstance().isStepKeyContained(strCurrentStep) && ProductionController.getInstance().getStepFromKey(strCurrentStep).LKeyNext != null)
                            {
                                foreach (string sKey in ProductionController.getInstance().getStepFromKey(strCurrentStep).LKeyNext)
                                {
                                    if ((ProductionController.getInstance().getStepFromKey(strKeyParentStep) as StateMachineContainer).getStepList().Contains(sKey))
                                    {
                                        strCurrentStep = sKey;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // A missing step, or one without next keys, ends the walk with the
                                // step not found.
                                break;
                            }
                        }
                        if (!bFounded)
                        {
                            // A step not found counts as position 0, whether the walk stopped
                            // early or used up its hops.
                            iStepFounded = 0;
                        }
                        if ((ProductionController.getInstance().getStepFromKey(strKeyParentStep) as StateMachineContainer).ERepeatCondition.Equals(EnuContainerRepeatCondition.Batch))
                        {
                            iNumberOfState = (ProductionController.getInstance().getStepFromKey(strKeyParentStep) as StateMachineContainer).IEndRotation;
                            //on cherche ou est défini la récupération du nombre de tag
                            iBatchSize = (ulong)(ProductionController.getInstance().getStepFromKey(strKeyParentStep) as StateMachineContainer).IBatchSize;
                            // The tag total comes from the grandparent's tag batch key count when
                            // the grandparent is itself a batch container. Otherwise it is the
                            // number of tags to produce in the current production info.
                            if (ProductionController.getInstance().getStepFromKey(ProductionController.getInstance().getStepFromKey(strKeyParentStep).StrKeyParent) as StateMachineContainer != null
                                && (ProductionController.getInstance().getStepFromKey(ProductionController.getInstance().getStepFromKey(strKeyParentStep).StrKeyParent) as StateMachineContainer).ERepeatCondition.Equals(EnuContainerRepeatCondition.Batch))
                            {
                                iNumberTag = (uint)(ProductionController.getInstance().getStepFromKey(ProductionController.getInstance().getStepFromKey(strKeyParentStep).StrKeyParent) as StateMachineContainer).TagBatch.liTagKeys.Count;
                            }
                            else
                            {
                                iNumberTag = ProductionController.getInstance().CurrentInfo.Informations.UiNumberTagToProduce;
                            }
                        }
                        // The values are unsigned, so this guard keeps the division from being by
                        // zero and iNumberTag - 1 from wrapping below zero. When it fails, the
                        // ratio stays 0 and the text is not changed.
                        if (iBatchSize > 0 && iNumberTag > 0 && uiAllowedState > 0)
                        {
                            // (iNumberTag - 1) / iBatchSize is unsigned integer division, so 1
                            // plus it is the number of batches, rounded up. Example: 4 allowed
                            // steps, IEndRotation 2, position 1, 10 tags, batch size 4 give
                            // batches 1 + 9/4 = 3, total 4*3 = 12, done 1 + 4*2 = 9, ratio 75 and
                            // text 9 / 12.
                            dRatio = (iStepFounded + (double)uiAllowedState * iNumberOfState) / ((double)uiAllowedState * (1 + (iNumberTag - 1) / iBatchSize)) * 100;
                            string sTmp = string.Format("{0} / {1}", (iStepFounded + uiAllowedState * iNumberOfState).ToString(), (uiAllowedState * (1 + (iNumberTag - 1) / iBatchSize)).ToString());
                            // One counter text serves all depths. Parents are drawn first, so the
                            // step passed to updateProgress sets it last.
                            tbProgression.Text = sTmp;
                        }
                    }
                    
                    // A newly created bar keeps WPF's default 0 to 100 range, which matches the
                    // percentage. A parent that is not a state-machine container sets the bar to
                    // 0.
                    pb.Value = dRatio;
                }
            }
        }

        /// <summary>
        /// Mets à jour les informations diverses du process OF
        /// </summary>
        /// <param name="infos"></param>
        public void setMassProdcutionInformations(MassProduction infos)
        {
            //envoi
            string strCustomer = infos.Informations.StrCustomerName;
            string strOrder = infos.Informations.StrOrderNumber;
            string strUser = infos.User.StrLogin;
            string strNumberTags = infos.Informations.UiNumberTagToProduce.ToString();
            //clear évite les doublons
            stackedInformations.Children.Clear();

            //display section
            m_llCustomer.setDisplayLabel(Properties.Resources.UcMassProductionMain_llCustomer_label);
            m_llCustomer.setValue(strCustomer);
            m_llCustomer.Margin = new System.Windows.Thickness(5);
            m_llOrder.setDisplayLabel(Properties.Resources.UcMassProductionMain_llOrder_label);
            m_llOrder.setValue(strOrder);
            m_llOrder.Margin = new System.Windows.Thickness(5);
            m_llUser.setDisplayLabel(Properties.Resources.UcMassProductionMain_llUser_label);
            m_llUser.setValue(strUser);
            m_llUser.Margin = new System.Windows.Thickness(5);
            m_llNumberTags.setDisplayLabel(Properties.Resources.UcMassProductionMain_llNumberTags_label);
            m_llNumberTags.setValue(strNumberTags);
            m_llNumberTags.Margin = new System.Windows.Thickness(5);
            // The same label instances are re-added on each call, and WPF refuses to add an
            // element that already has a parent panel, so the Clear above is required before these
            // adds.
            stackedInformations.Children.Add(m_llCustomer);
            stackedInformations.Children.Add(m_llOrder);
            stackedInformations.Children.Add(m_llUser);
            stackedInformations.Children.Add(m_llNumberTags);
        }

        /// <summary>
        /// add items
        /// </summary>
        /// <param name="items"></param>
        public void addHardware(List<ObjectMapItem> items)
        {
            // Appends one tile per item without clearing anything; call clearHardware first to
            // replace the list.
            foreach (ObjectMapItem omi in items)
            {
                //creation du model UcHardwareProdController
                UcHardwareProdController hardwareDisplay = new UcHardwareProdController();
                hardwareDisplay.setTechno(omi.EAssociatedtechno);
                hardwareDisplay.setSubtitle(omi.StrObjectName);
                hardwareDisplay.MinWidth = I_MIN_WIDTH;
                hardwareDisplay.disableAnimation();
                // Tiles get the theme stored by the last updateUserTheme.
                hardwareDisplay.updateUserTheme(m_currentTheme);
                stackedHardwareDisply.Children.Add(hardwareDisplay);
            }
        }

        /// <summary>
        /// efface la liste graphique
        /// </summary>
        public void clearHardware()
        {
            stackedHardwareDisply.Children.Clear();
        }


        /// <summary>
        /// Inherited from the IUserControlBase() interface
        /// </summary>
        /// <param name="theme"></param>
        public void updateUserTheme(UserTheme theme)
        {
            // Only the component part of the user theme is used here.
            updateUserTheme(theme.component);
        }

        /// <summary>
        /// Even if a theme is applied, the style must be customize in some components
        /// </summary>
        /// <param name="uitheme"></param>
        public void updateUserTheme(UITheme uitheme)
        {
            gridBackground.Background = ColorAdapter.getBrush(uitheme.background);
            wTitle.updateUserTheme(uitheme);
            m_llCustomer.updateUserTheme(uitheme);
            m_llOrder.updateUserTheme(uitheme);
            m_llUser.updateUserTheme(uitheme);
            m_llNumberTags.updateUserTheme(uitheme);
            sectionProgression.updateUserTheme(uitheme);
            sectionMassProductionInformations.updateUserTheme(uitheme);
            sectionHardwareState.updateUserTheme(uitheme);
            tbProgression.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            // Stored as a new UITheme built from the argument, for tiles added later by
            // addHardware. Tiles already in the hardware panel are not recoloured by this method.
            m_currentTheme = new UITheme(uitheme);
        }

    }
}
