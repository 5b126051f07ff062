/*
 * Editor row for one polynomial term, with a coefficient and an exponent entered as text. Every
 * edit of either box reruns matchValue, which range-checks both numbers and shows a valid or error
 * glyph and a combined "coeff e exponent" preview. setId or setValue gives the row its index. That
 * index picks a letter label and decides whether column headers show. getValue turns the boxes
 * back into a PolynomialValues carrying that index, and the delete button raises evRemove with the
 * index as a string.
 */
using BraviRen.Components.Basics;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Properties;
using LanlaDor.Views.Icons;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.DataLogger;
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Dialog.DialogSheet.DialogSheetItem
{
    /// <summary>
    /// Interaction logic for UcExponentInputItem.xaml
    /// </summary>
    public partial class UcExponentInputItem : UserControl, IUserControlBase, IUserTheme, IDialogSheetItem
    {
        /// <summary>
        /// Inclusive limits for the coefficient and exponent; a value outside them changes only the
        /// status glyph and is still returned by getValue.
        /// </summary>
        private const int I_COEFF_MIN = -32000;
        private const int I_COEFF_MAX = 32000;
        private const int I_EXPO_MIN = -127;
        private const int I_EXPO_MAX = 127;
        private const int INIT_VALUE = 1;

        /// <summary>
        /// Row index set by setId; it is reported by getValue and evRemove, and 0 marks the row
        /// that shows the headers.
        /// </summary>
        private int m_iIdValue;
        public event RemoveEventHandler evRemove;

        public UcExponentInputItem()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        public void initializeInternalComponents()
        {
            btnDelete.setPictogram(SegeoPictogram.Remove);
            btnDelete.evCircleButtonClick += BtnDelete_evCircleButtonClick;

            // The texts are set before TextChanged is subscribed, so matchValue is called by hand
            // once to show the initial "1e1" preview and status.
            tbExponentValue.Text = INIT_VALUE.ToString();
            tbCoeffValue.Text = INIT_VALUE.ToString();
            this.matchValue(tbCoeffValue.Text, tbExponentValue.Text);

            tbExponentValue.TextChanged += TbValue_TextChanged;
            tbCoeffValue.TextChanged += TbValue_TextChanged;
            this.updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }
        public void localizeComponents()
        {
            btnDelete.setTooltipTitle(LanlaDor.Properties.Resources.Generic_Remove);
            btnDelete.setTooltipExplanation(LanlaDor.Properties.Resources.Generic_Remove_Item);
        }

        public void updateUserTheme(UserTheme theme)
        {
            this.updateUserTheme( theme.main );
        }
        public void updateUserTheme(UITheme uitheme)
        {
            tbDisplayName.Foreground = ColorAdapter.getBrush(uitheme.text_main);

            tbCoeffValueHeader.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            
            tbExponentValueHeader.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            
            tbStatusHeader.Foreground = ColorAdapter.getBrush(uitheme.text_main);

            tbValueHeader.Foreground = ColorAdapter.getBrush(uitheme.text_main);

            btnDelete.updateUserTheme(uitheme);
        }

        /// <summary>
        /// Text that does not parse as an Int32 (empty, letters, beyond int range) becomes 0
        /// instead of failing; for example, coefficient "abc" with exponent "4" gives coeff 0 and
        /// exponent 4.
        /// </summary>
        public object getValue()
        {
            PolynomialValues ret = new PolynomialValues();
            int iValue = 0;
            int iValueExponent = 0;
            bool bTest = Int32.TryParse(this.tbCoeffValue.Text, out iValue);
            bool bTestExponent = Int32.TryParse(this.tbExponentValue.Text, out iValueExponent);

            ret.polynomialId = this.m_iIdValue;
            if (bTest) {
                ret.polynomialCoeff = iValue;
            }
            else { ret.polynomialCoeff = 0; }
            if (bTestExponent) {
                ret.polynomialExponent = iValueExponent;
            }
            else { ret.polynomialExponent = 0; }
            return ret;
        }

        /// <summary>
        /// Each part is valid only if it parses and lies within its min/max constants, and the
        /// glyph is a check mark only when both are valid. The preview is written from the raw
        /// strings either way, so "25" and "-3" show "25e-3", and invalid text such as "x" shows as
        /// typed.
        /// </summary>
        private void matchValue(string coeff, string exponent) {
            bool bCoeffSet = false;
            bool bExpoSet = false;
            try
            {
                int iCoeff = 0;
                if (Int32.TryParse(coeff, out iCoeff)) {
                    if (iCoeff < I_COEFF_MIN) {
                        bCoeffSet = false;
                    }
                    else if (iCoeff > I_COEFF_MAX)
                    {
                        bCoeffSet = false;
                    }
                    else { bCoeffSet = true; }
                }
                else { bCoeffSet = false; }
            }
            catch { bCoeffSet = false; }
            try {
                int iExpo = 0;
                if (Int32.TryParse(exponent, out iExpo))
                {
                    if (iExpo < I_EXPO_MIN)
                    {
                        bExpoSet = false;
                    }
                    else if (iExpo > I_EXPO_MAX)
                    {
                        bExpoSet = false;
                    }
                    else { bExpoSet = true; }
                }
                else { bExpoSet = false; }
            } catch { bExpoSet = false; }

            if (bCoeffSet & bExpoSet) {
                tbValidStatus.Text = EnuAvailablePictogram.CheckMark.StrValue;

                // Colours come from the configured user theme at validation time, not from the
                // UITheme last passed to updateUserTheme.
                tbValidStatus.Foreground = ColorAdapter.getBrush(DmConfiguration.getInstance().CfgUser.UserTheme.main.state_valid);
            }
            else {
                tbValidStatus.Text = EnuAvailablePictogram.StatusCircleErrorX.StrValue;

                tbValidStatus.Foreground = ColorAdapter.getBrush(DmConfiguration.getInstance().CfgUser.UserTheme.main.state_error);
            }


            this.tbCoeffDisplayValue.Text = string.Format("{0}e{1}", coeff, exponent);
        }
        /// <summary>
        /// Turns the index into a single-character label. Without iMaxValues, id 0 gives code 0x61
        /// ('a') and id 1 gives 'b'. With iMaxValues &gt; 0 the order reverses: for a max of 3, id
        /// 0 gives 0x63 ('c') and id 2 gives 'a'.
        /// </summary>
        public void setId(int iIdValue, int iMaxValues = -1) {
            int iAsciiDisplay = 0x60 + iIdValue + 1;

            if( iMaxValues > 0 )
                iAsciiDisplay =   0x60 + (iMaxValues - iIdValue);

            // Only the first of the int's four bytes is decoded, which is the low byte on a
            // little-endian machine.
            byte[] getAscii = BitConverter.GetBytes(iAsciiDisplay);
            this.tbDisplayName.Text = string.Format(LanlaDor.Properties.Resources.UcExponentInputItem_Display_Item, Encoding.ASCII.GetString(getAscii, 0, 1) );
            this.m_iIdValue = iIdValue;

            // Only the row with index 0 shows the column headers, so a stack of rows has a single
            // header line.
            if (m_iIdValue == 0)
            {
                this.tbExponentValueHeader.Visibility = Visibility.Visible;
                this.tbCoeffValueHeader.Visibility = Visibility.Visible;
                this.tbValueHeader.Visibility = Visibility.Visible;
                this.tbStatusHeader.Visibility = Visibility.Visible;
            }
            else {
                this.tbExponentValueHeader.Visibility = Visibility.Collapsed;
                this.tbCoeffValueHeader.Visibility = Visibility.Collapsed;
                this.tbValueHeader.Visibility = Visibility.Collapsed;
                this.tbStatusHeader.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Accepts either a PolynomialValues (ascending labels) or a Tuple of PolynomialValues and
        /// a row count (reversed labels); any other value, including null, changes nothing. Writing
        /// the text boxes fires TextChanged, so the status and preview refresh.
        /// </summary>
        public void setValue(object value) {

            if (value is PolynomialValues) {
                PolynomialValues polynomial = value as PolynomialValues;
                this.setId(polynomial.polynomialId);
                this.tbCoeffValue.Text = polynomial.polynomialCoeff.ToString();
                this.tbExponentValue.Text = polynomial.polynomialExponent.ToString();
            }
            if (value is Tuple<PolynomialValues, int>)
            {
                Tuple<PolynomialValues, int> tuple = value as Tuple<PolynomialValues, int>;
                PolynomialValues polynomial = tuple.Item1;
                int iMaxValue = tuple.Item2;

                this.setId(polynomial.polynomialId, iMaxValue);
                this.tbCoeffValue.Text = polynomial.polynomialCoeff.ToString();
                this.tbExponentValue.Text = polynomial.polynomialExponent.ToString();
            }
        }

        //Event Functions
        private void BtnDelete_evCircleButtonClick(object sender)
        {
            // Listeners receive the row index as a string, not the entered values.
            this.evRemove?.Invoke(this, this.m_iIdValue.ToString());
        }
        private void TbValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.matchValue(tbCoeffValue.Text, tbExponentValue.Text);
        }
    }
}
