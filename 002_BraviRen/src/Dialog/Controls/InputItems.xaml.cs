/*
 * Edits a variable-length list of calibration or polynomial-exponent rows hosted as child controls
 * of stackedInputs. The add button instantiates whatever type setObjectType registered, wires its
 * evRemove to UcItemsInput_evRemove and renumbers all rows with updateIds. A row's remove event
 * carries its id, which is used as the child index to delete, followed by another renumbering.
 * setValues rebuilds the rows from a list of CalibrationValues or PolynomialValues, getValues
 * collects each row's value back into a list, and onNotifyUpdate forwards that list through
 * evObjectUpdated. m_iMaxValueAllowed caps how many rows the add button accepts and is also passed
 * to every row when ids are assigned.
 */
using DmCommonClassLibrary.Model.Bluetooth;
using BraviRen.Components.Basics;
using BraviRen.Components.Hardware.Configuration.NfcComponents;
using BraviRen.Configuration;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.DataLogger;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace BraviRen.Dialog.Controls
{
    /// <summary>
    /// InputItems.xaml : Composant permettant de monter une liste d'éléments (exposants / calibrations)
    /// </summary>
    public partial class InputItems : UserControl, IDialogInterface
    {
        /// <summary>
        /// Row type created by the add button; while it is null, the add button only performs the
        /// count check.
        /// </summary>
        private Type m_typeTargetObject;
        /// <summary>
        /// Upper limit on rows. It defaults to 65535 until setMaximumValues or setCusomizedValues
        /// lowers it.
        /// </summary>
        private ushort m_iMaxValueAllowed = ushort.MaxValue;

        /// <summary>
        /// Constructor
        /// </summary>
        public InputItems()
        {
            // Runs first so the named controls (btnAdd, btnClear, lblErrorMessage) exist before
            // they are configured.
            this.InitializeComponent();
            this.initializeInternalCompnents();
            this.localize();
        }

        public void initializeInternalCompnents()
        {
            this.btnAdd.setPictogram(SegeoPictogram.Add);
            this.btnAdd.evCircleButtonClick += this.BtnAdd_evCircleButtonClick;
            this.btnClear.setPictogram(SegeoPictogram.Delete);
            this.btnClear.evCircleButtonClick += this.BtnClear_evCircleButtonClick;
            this.setErrorMessage(string.Empty);
        }

        public void localize()
        {
            // Aligns the translation dictionary with the current thread culture before the tooltip
            // strings are looked up.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(Thread.CurrentThread.CurrentCulture.Name);
            this.btnAdd.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("Generic_Add"));
            this.btnAdd.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("Generic_Add_Item"));
            this.btnClear.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("Generic_Clear"));
            this.btnClear.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("Generic_Clear_Generic"));
        }

        #region Visual update

        /// <summary>
        /// Définit une erreur d'utilisation
        /// </summary>
        /// <param name="error">Erreur à afficher</param>
        public void setErrorMessage(string error)
        {
            // An empty string hides the label and also clears its text; any other text makes it
            // visible.
            if (error.Equals(string.Empty))
                this.lblErrorMessage.Visibility = Visibility.Hidden;
            else
                this.lblErrorMessage.Visibility = Visibility.Visible;
            this.lblErrorMessage.Text = error;
        }

        /// <summary>
        /// Changes visibility only; the current text is kept, so hiding and showing again
        /// redisplays the same message.
        /// </summary>
        public void setErrorVisible(bool bVisible)
        {
            if (!bVisible)
            {
                this.lblErrorMessage.Visibility = Visibility.Hidden;
                return;
            }

            this.lblErrorMessage.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Contrôle le type des objets affichés (Exponents / Calibrations)
        /// </summary>
        /// <param name="t">Type of the targeted object</param>
        public void setObjectType(Type t)
        {
            this.m_typeTargetObject = t;
        }

        /// <summary>
        /// Mise à jour des Ids  
        /// <para>Il s'agit de permettre de l'identification en suppression en donnant à chaque élément un ID Numérique</para>
        /// </summary>
        private void updateIds()
        {
            // Ids run from 0 in child order, counting only IDialogControl children, so three rows
            // get 0, 1 and 2. Each row also receives the current maximum.
            int iIndex = 0;
            // Mettre à jour les index dans les objets afin de pouvoir
            // effectué une bonne suppression
            foreach (UIElement e in this.stackedInputs.Children)
            {
                if (e is IDialogControl)
                {
                    (e as IDialogControl).setId(iIndex++, this.m_iMaxValueAllowed);
                }
            }
        }

        #endregion Visual update

        #region Events

        public event NotifyObjectUpdatedEventHandler evObjectUpdated;

        /// <summary>
        /// Récupération des valeurs des composants enfant
        /// </summary>
        /// <returns></returns>
        public object getValues()
        {
            // Empty when there are no rows; the order follows the on-screen order of the rows.
            List<object> values = new List<object>();
            //////////////////////////////////////////
            // Récupération des valeurs contenues
            // dans l'affichage graphique
            foreach (UserControl uc in this.stackedInputs.Children)
            {
                if (uc is IDialogControl)
                {
                    values.Add((uc as IDialogControl).getValue());
                }
            }
            return values;
        }

        /// <summary>
        /// Indiquer que la valeur à changé
        /// </summary>
        /// <param name="target"></param>
        public void onNotifyUpdate(object target)
        {
            this.evObjectUpdated?.Invoke(this, this.getValues());
        }

        /// <summary>
        /// Affichage des valeurs dans les composants enfant
        /// </summary>
        /// <param name="values"></param>
        public void setValues(object values)
        {
            // Any other value type is ignored and the existing rows are kept; a matching list
            // replaces all rows.
            if (values is List<CalibrationValues>)
            {
                this.stackedInputs.Children.Clear();
                foreach (CalibrationValues cv in values as List<CalibrationValues>)
                {
                    CalibrationDisplayItem cdi = new CalibrationDisplayItem();
                    cdi.evRemove += this.UcItemsInput_evRemove;
                    cdi.setValue(cv);
                    this.stackedInputs.Children.Add(cdi);
                }
            }
            else if (values is List<PolynomialValues>)
            {
                this.stackedInputs.Children.Clear();
                List<PolynomialValues> vals = values as List<PolynomialValues>;
                foreach (PolynomialValues pv in vals)
                {
                    ExponentDisplayItem edi = new ExponentDisplayItem();
                    edi.evRemove += this.UcItemsInput_evRemove;
                    // Each exponent row also receives the total count, so three PolynomialValues
                    // give each row the pair (value, 3).
                    edi.setValue(new Tuple<PolynomialValues, int>(pv, vals.Count));
                    this.stackedInputs.Children.Add(edi);
                }
            }
        }

        public void setMaximumValues(ushort iMaxValue)
        {
            this.m_iMaxValueAllowed = iMaxValue;
        }

        public void setCusomizedValues(List<string> customLabels)
        {
            // The label count becomes the row limit, so four labels allow exactly four rows. Add
            // and clear are disabled so the user cannot change that number.
            this.m_iMaxValueAllowed = (ushort)customLabels.Count;
            this.btnAdd.enable(false);
            this.btnClear.enable(false);

            List<PolynomialValues> custom = new List<PolynomialValues>();

            // Builds placeholder entries with ids 0 to n-1 and coefficient and exponent set to 1;
            // setValues then creates one ExponentDisplayItem per entry.
            for (int i = 0; i < this.m_iMaxValueAllowed; i++)
            {
                custom.Add(new PolynomialValues
                {
                    polynomialId = i,
                    polynomialCoeff = 1,
                    polynomialExponent = 1
                });
            }

            this.setValues(custom);

            // index walks the ExponentDisplayItem rows in order, so row i shows customLabels[i]
            // and cannot be deleted.
            int index = 0;
            foreach (UIElement e in this.stackedInputs.Children)
            {
                if (e is ExponentDisplayItem)
                {
                    (e as ExponentDisplayItem).AllowDeletion(false);
                    (e as ExponentDisplayItem).setDisplayValue(index, customLabels[index]);
                    index++;
                }
            }
        }

        /// <summary>
        /// Clear les composants enfant
        /// </summary>
        /// <param name="sender"></param>
        private void BtnClear_evCircleButtonClick(object sender)
        {
            //////////////////////////////////////////
            // Nettoyape de la liste
            this.stackedInputs.Children.Clear();
            // Also hides any previous error, such as the maximum-rows message.
            this.setErrorMessage(string.Empty);
        }

        /// <summary>
        /// Ajout d'un composant enfant
        /// </summary>
        /// <param name="sender"></param>
        private void BtnAdd_evCircleButtonClick(object sender)
        {
            //////////////////////////////////////////
            // Controle du nombre d'éléments défini
            if (this.m_iMaxValueAllowed <= this.stackedInputs.Children.Count)
            {
                // Reached when the row count already equals or exceeds the limit, for example
                // limit 3 with 3 rows; nothing is added.
                this.setErrorMessage(LibLocalization.getInstance().TranslationDictionnary.get("UcItemsInput_errorMaxValues"));
                return;
            }

            //////////////////////////////////////////
            // Ajout de l'élément
            if (null != this.m_typeTargetObject)
            {
                // Activator.CreateInstance needs a public parameterless constructor on the
                // registered type. An instance that is not a UIElement is not added.
                object o = Activator.CreateInstance(this.m_typeTargetObject);
                //////////////////////////////////////////
                // Contrôle de l'élément
                if (o is UIElement)
                {
                    //////////////////////////////////////////
                    // Contrôle de l'élément
                    if (o is IDialogControl)
                        (o as IDialogControl).evRemove += this.UcItemsInput_evRemove;
                    //////////////////////////////////////////
                    // Ajout de l'élément
                    this.stackedInputs.Children.Add(o as UIElement);

                    // Renumbers all rows so the new one gets the next id: rows 0 and 1 plus a new
                    // one become 0, 1 and 2.
                    this.updateIds();
                }
            }
        }

        /// <summary>
        /// Suppression d'un composant enfant particulier
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="id"></param>
        private void UcItemsInput_evRemove(object sender, string id)
        {
            // A null id is ignored.
            if (null != id)
            {
                int index = -1;
                try
                {
                    // The id is read as the position of the row in stackedInputs.
                    int.TryParse(id, out index);
                }
                catch
                {
                    //////////////////////////////////////////
                    // Ne rien faire
                }

                if (-1 != index)
                {
                    // Removes the row at that position; the rows after it shift down by one.
                    this.stackedInputs.Children.RemoveAt(index);
                }

                // Renumbering keeps ids equal to positions: removing id 1 from 0, 1, 2 leaves two
                // rows renumbered 0 and 1, so later removals target the right row.
                this.updateIds();
            }
        }

        #endregion Events
    }
}
