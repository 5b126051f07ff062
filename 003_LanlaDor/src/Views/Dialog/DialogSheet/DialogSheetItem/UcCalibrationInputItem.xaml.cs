/*
 * Lets the user edit one calibration pair, a target value and a measured value, shown as a
 * removable row in a dialog sheet. setValue fills the two text boxes from a CalibrationValues
 * object and numbers the row through setId. getValue parses the text boxes back into a new
 * CalibrationValues. The stored id links both directions and is also sent with evRemove when the
 * delete button is clicked.
 */
using BraviRen.Components.Basics;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Properties;
using LanlaDor.Tools;
using SyvoMex.Tools;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.DataLogger;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Dialog.DialogSheet.DialogSheetItem
{
    public partial class UcCalibrationInputItem : UserControl, IUserControlBase, IUserTheme, IDialogSheetItem
    {
        /// <summary>
        /// Zero-based index of this row; it goes into getValue's result, the remove event and the
        /// visible label.
        /// </summary>
        private int m_iIdValue = 0;
        /// <summary>
        /// Values are shown with two decimals, so a measured value of 12.5 appears as 12.50.
        /// </summary>
        private const string FLOAT_CALIB_FORMAT = "0.00";

        public UcCalibrationInputItem()
        {
            this.InitializeComponent();
            this.initializeInternalComponents();
            this.localizeComponents();
        }

        public event RemoveEventHandler evRemove;

        public void initializeInternalComponents()
        {
            btnDelete.setPictogram(SyvoMex.Icons.SegeoPictogram.Remove);
            btnDelete.evCircleButtonClick += BtnDelete_evCircleButtonClick;

            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }


        public void localizeComponents()
        {
            btnDelete.setTooltipTitle(LanlaDor.Properties.Resources.Generic_Remove);
            btnDelete.setTooltipExplanation(LanlaDor.Properties.Resources.Generic_Remove_Item);

            tbTargetValueHeader.Text = LanlaDor.Properties.Resources.UcCalibrationInputItem_tbTargetValueHeader;
            tbMeasuredValueHeader.Text = LanlaDor.Properties.Resources.UcCalibrationInputItem_tbMeasuredValueHeader;
        }


        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            this.tbDisplayName.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            this.tbTargetValueHeader.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            this.tbMeasuredValueHeader.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            btnDelete.updateUserTheme(uitheme);
        }


        public object getValue()
        {
            // Each call builds a new object. A field whose parse throws is read as 0, so the
            // caller cannot tell bad input from a real zero.
            CalibrationValues calibrationValues = new CalibrationValues();

            calibrationValues.calibrationId = m_iIdValue;

            try
            {
                calibrationValues.measuredValue = CultureToolbox.getDouble(tbMeasuredValue.Text);
            } catch
            {
                calibrationValues.measuredValue = 0;
            }

            try
            {
                calibrationValues.targetValue = CultureToolbox.getDouble(tbTargetValue.Text);
            } catch
            {
                calibrationValues.targetValue = 0;
            }

            return calibrationValues;
        }

        public void setValue(object value)
        {
            // Any other object type is ignored and leaves the row unchanged.
            if(value is CalibrationValues)
            {
                CalibrationValues calibrationValues = value as CalibrationValues;

                // setId runs before the text is filled, so the label and header visibility match
                // the loaded id.
                setId(calibrationValues.calibrationId);

                this.tbMeasuredValue.Text = calibrationValues.measuredValue.ToString(FLOAT_CALIB_FORMAT);
                this.tbTargetValue.Text = calibrationValues.targetValue.ToString(FLOAT_CALIB_FORMAT);
            }
        }

        private void BtnDelete_evCircleButtonClick(object sender)
        {
            // The id is sent as text, for example "3" for the fourth row, so the listener can tell
            // which row asked to be removed.
            this.evRemove?.Invoke(this, m_iIdValue.ToString());
        }

        public void setId(int iIdValue, int iMaxValues = -1)
        {
            // The label shows the id plus one, so id 0 is displayed as item 1.
            this.tbDisplayName.Text = string.Format(LanlaDor.Properties.Resources.UcCalibrationInputItem_Display_Item, iIdValue + 1);
            this.m_iIdValue = iIdValue;

            // Only the row with id 0 shows the column headers, so a stack of rows reads as one
            // table with a single header line.
            if(this.m_iIdValue == 0)
            {
                this.tbTargetValueHeader.Visibility = Visibility.Visible;
                this.tbMeasuredValueHeader.Visibility= Visibility.Visible;
            } else
            {
                this.tbTargetValueHeader.Visibility = Visibility.Collapsed;
                this.tbMeasuredValueHeader.Visibility= Visibility.Collapsed;
            }
        }
    }
}
