/*
 * Wizard page that lets the operator pick which tag configuration fields a mass production writes
 * out, then passes that choice to the next page. start receives a MassProduction, stamps it with
 * the controller's current technology and rebuilds outputList. The list has one row for each field
 * the current tag configuration defines, chosen by configuration type and technology, followed by
 * rows for the CommonLockTag and CommonReadNfcRaw steps of the controller's state machine.
 * Identifying fields are added pre-checked with BEnabled cleared, and the rest start unchecked. On
 * continue, the keys of the checked rows go into the production's OutputFileFields and the wizard
 * is asked to show UcWsProductionSerialInformations.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using BraviRen.Tools;
using LanlaDor.Controller;
using LanlaDor.Controller.StateMachine;
using LanlaDor.Controller.StateMachineUpdate;
using LanlaDor.Model.Production;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V300;
using JalnotorTagClassLibrary.JalnotorTags.Common;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V110;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using TagWleConfig = JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.TagWleConfig;

namespace LanlaDor.Views.Dialog.WizardSheet
{
	/// <summary>
	/// Logique d'interaction pour UcWsProductionOutputInformation.xaml
	/// </summary>
	public partial class UcWsProductionOutputInformation : UserControl, IUserControlBase, IUserTheme, IWizardBase, INotifyPropertyChanged
	{
		/// <summary>
		/// Represent a line in the list view.
		/// A line contains a check box, a string and file field asocciated.
		/// This class is goind to be the list view item.
		/// </summary>
		public class ProductionOutputField : INotifyPropertyChanged
		{

			/// <summary>
			/// Every setter below raises this even when the new value equals the old one, so a
			/// bound item is refreshed on each assignment. The update methods assign StrName,
			/// StrField and BChecked in turn, which raises three or four notifications per row.
			/// </summary>
			public event PropertyChangedEventHandler? PropertyChanged;



			/// <summary>
			/// A new row starts unchecked. getOutputInformations exports only rows whose BChecked
			/// is true, so a row added without setting it never reaches OutputFileFields unless it
			/// is ticked later.
			/// </summary>
			private bool m_bChecked = false;
			/// <summary>
			/// Rows stay editable unless a builder clears this. Every row the update methods treat
			/// as mandatory sets it to false together with BChecked true, while optional rows keep
			/// this default.
			/// </summary>
			private bool m_bEnabled = true;
			/// <summary>
			/// Display text only. The builders fill it from
			/// TagBleConstants.getLocalizedParameterName applied to the same key that goes into
			/// m_strField, so label and key always come from one constant.
			/// </summary>
			private string m_strName = string.Empty;
			/// <summary>
			/// The configuration key that leaves the page: getOutputInformations copies this
			/// string, not the label, into the result list for every checked row.
			/// </summary>
			private string m_strField = string.Empty;
			public ProductionOutputField() { }

			/// <summary>
			/// Public, so the setters and outside code can raise a change for any name. The string
			/// is passed on as given and is not checked against the class's properties.
			/// </summary>
			public void OnPropertyChanged(string propertyName)
			{
				if (PropertyChanged != null)
				{
					PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

				}
			}
			public Boolean BChecked { get => m_bChecked; set { m_bChecked = value; OnPropertyChanged(nameof(BChecked)); } }  // Property for the checkbox state
			/// <summary>
			/// Only the builders set this. getOutputInformations never reads it, so whether a row's
			/// key is exported depends on BChecked alone.
			/// </summary>
			public Boolean BEnabled { get => m_bEnabled; set { m_bEnabled = value; OnPropertyChanged(nameof(BEnabled)); } }  // Property for the checkbox state
			public String StrName
			{
				get => m_strName;              // Property for the text
				set
				{
					m_strName = value;
					OnPropertyChanged(nameof(StrName));

				}
			}

			public String StrField { get => m_strField; set { m_strField = value; OnPropertyChanged(nameof(StrField)); } }   // Property for the file field

		}


		/// <summary>
		/// Raised when outputList is replaced as a whole, which lets XAML bindings that resolve
		/// against this control through DataContext pick up the new collection.
		/// </summary>
		public event PropertyChangedEventHandler? PropertyChanged;
		/// <summary>
		/// CallerMemberName supplies the caller's member name when the argument is omitted. The
		/// outputList setter passes nameof explicitly, so the event carries "outputList" either
		/// way.
		/// </summary>
		private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}


		/// <summary>
		/// The output fields list
		/// </summary>
		private ObservableCollection<ProductionOutputField> m_outputList = null!;
		/// <summary>
		/// updateOutputList assigns a fresh collection through this setter on every rebuild, and
		/// the change notification is what tells a binding to switch to the new instance. Rows
		/// added afterwards are announced by ObservableCollection's own collection-changed events.
		/// Until start receives a MassProduction the backing field stays null.
		/// </summary>
		public ObservableCollection<ProductionOutputField> outputList { get => m_outputList; set { m_outputList = value; NotifyPropertyChanged(nameof(outputList)); } }



		/// <summary>
		/// The owner
		/// </summary>
		private Window m_owner = null!;

		/// <summary>
		/// The production handled by this page
		/// </summary>
		private MassProduction production = new MassProduction();

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent"></param>
		public UcWsProductionOutputInformation(Window parent = null!)
		{
			// InitializeComponent creates the named XAML elements such as btnStartProduction and
			// lblOutputInformations. It has to run before the two helpers below, because both
			// reach into those elements.
			this.InitializeComponent();
			// Sets DataContext, attaches the button handler and applies the theme. It runs once
			// here, at a point where outputList is still null and no production has been received.
			this.initializeInternalComponents();
			this.localizeComponents();
			// The owner window is stored last, and neither helper above reads it.
			this.m_owner = parent;
		}

		#region IUSER CONTROLBASE INTERACTIONS

		/// <summary>
		/// Events to notify the dialog window to close.
		/// </summary>
		public event CancellationEventHandler evCancellation = null!;

		/// <summary>
		/// Event to notify the dialog window to go to the next window.
		/// This methods action the NEXT button.
		/// </summary>
		public event NextStepAskedEventHandler evNextStep = null!;

		/// <summary>
		/// Event to notify the dialof window to go back to the previous window.
		/// This method action the PREVIOUS button
		/// </summary>
		public event PreviousStepAskedEventHandler evPreviousStep = null!;

		/// <summary>
		/// Event to notify the dialog widnow that this window isthe last of the wizard.
		/// This method action the FINISH button.
		/// </summary>
		public event FinishWizardAskedEventhandler evFinish = null!;

		/// <summary>
		/// return the result of this wizard page.
		/// </summary>
		/// <returns></returns>
		public object getResult()
		{

			// Returns this page's own MassProduction instance, the one start cloned into and the
			// continue handler wrote OutputFileFields onto. Before start runs, it is the default
			// instance built with the page.
			return this.production;
		}

		/// <summary>
		/// Start this window with the given payload
		/// </summary>
		/// <param name="o"></param>
		public void start(object o)
		{
			// A null payload leaves the page untouched: no clone, no technology stamp and no
			// rebuild, so outputList keeps whatever it held before, which is null on a fresh page.
			if (o == null)
			{
				return;
			}

			// Any payload that is not a MassProduction is ignored in the same silent way, with no
			// error and no list.
			if (o is MassProduction)
			{
				// The payload is passed to clone on the existing field, and the caller's reference
				// is not stored. getResult therefore keeps returning the instance created with
				// this page.
				this.production.clone((o as MassProduction)!);
				// The controller's current technology replaces whatever the incoming production
				// carried. updateOutputList and updateElasonList branch on
				// production.Informations.ETargetTechno, so this assignment must come before the
				// rebuild.
				this.production.Informations.ETargetTechno = ProductionController.getInstance().ETechno;
				// The list is rebuilt only here. Each start call discards the previous rows
				// together with any checkbox choices the operator made on them.
				this.updateOutputList(this.production.Informations.ETargetTechno);
			}
		}
		/// <summary>
		/// Release the resources used by this page.
		/// </summary>
		public void release()
		{

		}


		/// <summary>
		/// Return the output fields configured by the client.
		/// </summary>
		/// <returns></returns>
		private List<String> getOutputInformations()
		{
			// Walks m_outputList in insertion order and keeps the StrField of every checked row,
			// so the keys come out in the order the update methods added the rows. Example: rows
			// MAC (checked, locked), Name (checked, locked), EN (unchecked) give
			// [KEY_TAG_BLE_MAC_ADD, KEY_TAG_BLE_NAME]. Duplicate rows give duplicate keys, because
			// nothing is de-duplicated. The list must have been built by start first, since
			// foreach over a null collection throws.
			List<String> lstResults = new List<String>();
			foreach (ProductionOutputField field in this.m_outputList)
			{
				if (field.BChecked)
				{
					lstResults.Add(field.StrField);

				}
			}
			return lstResults;
		}


		#endregion




		/// <summary>
		/// Update the output list with the tag configuration retrieved from the production controller
		/// </summary>
		/// <param name="techno"></param>
		private void updateOutputList(JalnotorTagTechno techno)
        {

            // A new collection replaces the old one rather than being cleared, so rows from an
            // earlier start cannot survive. Assigning through the property raises the notification
            // the binding needs.
            this.outputList = new ObservableCollection<ProductionOutputField>();
            // Only Item1 of the returned tuple is examined in the branches below; Item2 is not
            // read on this page.
            Tuple<Object, Object> tagConfiguration = ProductionController.getInstance().getTagConfiguration();
            // Branch order matters. A TagElasonBase configuration goes to updateElasonList
            // whatever the target technology, and the technology-specific branches are tried only
            // otherwise. At most one branch runs. If none matches, for example Ble technology with
            // a configuration that is not TagBleBase300, no configuration rows are added and only
            // the state-machine rows below appear.
            if (tagConfiguration.Item1 is JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration.TagElasonBase tagElasonBase)
            {
                updateElasonList(tagElasonBase);
            }
            else if (production.Informations.ETargetTechno.Equals(JalnotorTagTechno.Quuppa) &&  tagConfiguration.Item1 is TagQp)
            {
                // Needs both the Quuppa technology and a TagQp configuration. A TagQp under
                // another technology gets no Quuppa rows.
                updateQuuppaList ((TagQp)tagConfiguration.Item1);
            }
            else if (production.Informations.ETargetTechno.Equals(JalnotorTagTechno.Wirepas) )
            {
                // Under Wirepas technology two configuration shapes are accepted: the aliased
                // TagWleConfig is tested first, then the V110 TagWle. The cast selects which
                // updateWirepasList overload runs. The using alias takes precedence over
                // same-named types from the imported namespaces, so TagWleConfig here always means
                // the Wirepas.Configuration type. Any other configuration under Wirepas adds
                // nothing, and the Ble branch is skipped because this one was entered.
                if (tagConfiguration.Item1 is TagWleConfig)
                {
                    updateWirepasList((TagWleConfig)tagConfiguration.Item1);    
                }
                else if (tagConfiguration.Item1 is JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V110.TagWle)
                {
                    updateWirepasList((TagWle)tagConfiguration.Item1);
                }
               

                }
            else if (production.Informations.ETargetTechno.Equals(JalnotorTagTechno.Ble) &&  tagConfiguration.Item1 is TagBleBase300)
            {
                // Bluetooth technology needs a TagBleBase300 configuration; any other
                // configuration type under Ble contributes no configuration rows.
                updateBluetoothList((TagBleBase300)tagConfiguration.Item1);
            }

            // State-machine rows are appended after the configuration rows, so they always come
            // last in the list and in OutputFileFields. Every step is visited, so two
            // CommonLockTag steps each add their password and pack rows and their keys appear
            // twice.
            foreach (StateMachineStep step in ProductionController.getInstance().States)
            {
                // Only these two step types contribute rows; steps of any other type are passed
                // over without effect.
                if  (step.ETypeStep.Equals(EnuStateMachineStepsAvailable.CommonLockTag))
                {
                    updateCommonLockList(step);
                }else if (step.ETypeStep.Equals(EnuStateMachineStepsAvailable.CommonReadNfcRaw))
                {
                    updateCommonReadRawList (step);
                }
            }
        }


        /// <summary>
        /// Adds the locked card-id row for a CommonReadNfcRaw step, unless the step belongs to a
        /// group the production marks as unused. If any entry of LGroupTag is in GroupTagNotUsed,
        /// the method returns before adding anything. An empty LGroupTag always adds the row.
        /// Example: LGroupTag [A, B] with GroupTagNotUsed [B] returns at B and adds nothing.
        /// </summary>
        private void updateCommonReadRawList(StateMachineStep step)
        {
            //Check if the step amplly
            foreach(String tag in step.LGroupTag)
            {
                if (production.Informations.GroupTagNotUsed.Contains(tag)) 
                { 
                    //the group of the statement is not used. We can exit
                    return;
                }
            }
            // The card-id row is mandatory, checked with BEnabled cleared, so
            // KEY_TAG_COMMON_CARD_ID is always exported when the step applies. Its label comes
            // from the same TagBleConstants lookup used for every other technology.
            ProductionOutputField pwPin = new ProductionOutputField();

            pwPin.StrName = TagBleConstants.getLocalizedParameterName(TagCommonConstants.KEY_TAG_COMMON_CARD_ID);
            pwPin.StrField = TagCommonConstants.KEY_TAG_COMMON_CARD_ID;
            pwPin.BChecked = true;
            pwPin.BEnabled = false;
            this.outputList.Add(pwPin);
        }
        /// <summary>
        /// Same group filter as updateCommonReadRawList: one shared tag with GroupTagNotUsed drops
        /// the whole step. When the step applies, two mandatory rows are added, password first and
        /// pack second, and their keys appear in that order in OutputFileFields.
        /// </summary>
        private void updateCommonLockList(StateMachineStep step)
        {
            //Check if the step amplly
            foreach (String tag in step.LGroupTag)
            {
                if (production.Informations.GroupTagNotUsed.Contains(tag))
                {
                    //the group of the statement is not used. We can exit
                    return;
                }
            }
            // Password row: checked and not editable, so KEY_TAG_COMMON_PASSWORD is exported
            // whenever a qualifying lock step exists.
            ProductionOutputField pwPin = new ProductionOutputField();
 
            pwPin.StrName = TagBleConstants.getLocalizedParameterName(TagCommonConstants.KEY_TAG_COMMON_PASSWORD);
            pwPin.StrField = TagCommonConstants.KEY_TAG_COMMON_PASSWORD;
            pwPin.BChecked = true;
            pwPin.BEnabled = false;
            this.outputList.Add(pwPin);
            // Pack row directly after the password row, locked in the same checked state, so the
            // two keys always appear as an adjacent pair.
            ProductionOutputField pwPack = new ProductionOutputField();
 
            pwPack.StrName = TagBleConstants.getLocalizedParameterName(TagCommonConstants.KEY_TAG_COMMON_PACK);
            pwPack.StrField = TagCommonConstants.KEY_TAG_COMMON_PACK;
            pwPack.BChecked = true;
            pwPack.BEnabled = false;
            this.outputList.Add(pwPack);
        }



        /// <summary>
        /// Update the output list with quuppa information
        /// </summary>
        /// <param name="config"></param>
        private void updateQuuppaList(TagQp config)
        {
            // A row appears only when the matching config.properties value is non-null, so an
            // unset setting offers no checkbox at all. Name is one of the two mandatory Quuppa
            // fields, added checked with BEnabled cleared.
            if (config.properties.Name != null)
            {
                ProductionOutputField pofName = new ProductionOutputField();

                pofName.StrName = TagBleConstants.getLocalizedParameterName(TagQpConstants.KEY_TAG_QP_NAME);
                pofName.StrField = TagQpConstants.KEY_TAG_QP_NAME;
                pofName.BChecked = true;
                pofName.BEnabled = false;
                this.outputList.Add(pofName);
            }

            // EN is optional: unchecked and left editable, so it is exported only if the operator
            // ticks it. AccEN, AccThresh, StorageLS and MovLat below follow the same pattern.
            if (config.properties.EN!=null)
            {
                ProductionOutputField pofEN = new ProductionOutputField();

                pofEN.StrName = TagBleConstants.getLocalizedParameterName(TagQpConstants.KEY_TAG_QP_ENABLE);
                pofEN.StrField = TagQpConstants.KEY_TAG_QP_ENABLE;
                pofEN.BChecked = false;
                this.outputList.Add(pofEN);
            }

            // MacAddr is the other mandatory Quuppa field. Because Name is added first, a
            // configuration with both yields the name key followed by KEY_TAG_QP_MAC_ADD at the
            // front of OutputFileFields.
            if (config.properties.MacAddr!=null)
            {

                ProductionOutputField pofMA = new ProductionOutputField();

                pofMA.StrName = TagBleConstants.getLocalizedParameterName(TagQpConstants.KEY_TAG_QP_MAC_ADD);
                pofMA.StrField = TagQpConstants.KEY_TAG_QP_MAC_ADD;
                pofMA.BChecked = true;
                pofMA.BEnabled = false;
                this.outputList.Add(pofMA);
            }

            // The remaining Quuppa rows are all optional. Their order here decides where their
            // keys land among the output keys if the operator ticks them.
            if (config.properties.AccEN != null)
            {
                ProductionOutputField pofAccEn = new ProductionOutputField();

                pofAccEn.StrName = TagBleConstants.getLocalizedParameterName(TagQpConstants.KEY_TAG_QP_ACC_EN);
                pofAccEn.StrField = TagQpConstants.KEY_TAG_QP_ACC_EN;
                pofAccEn.BChecked = false;
                this.outputList.Add(pofAccEn);
            }
            if (config.properties.AccThresh != null)
            {
                ProductionOutputField pofAccTh = new ProductionOutputField();

                pofAccTh.StrName = TagBleConstants.getLocalizedParameterName(TagQpConstants.KEY_TAG_QP_ACC_TH);
                pofAccTh.StrField = TagQpConstants.KEY_TAG_QP_ACC_TH;
                pofAccTh.BChecked = false;
                this.outputList.Add(pofAccTh);
            }

            if (config.properties.StorageLS != null)
            {
                ProductionOutputField pofStLs = new ProductionOutputField();

                pofStLs.StrName = TagBleConstants.getLocalizedParameterName(TagQpConstants.KEY_TAG_QP_STORAGE_LS);
                pofStLs.StrField = TagQpConstants.KEY_TAG_QP_STORAGE_LS;
                pofStLs.BChecked = false;
                this.outputList.Add(pofStLs);
            }

            if (config.properties.MovLat != null)
            {
                ProductionOutputField pofMovLat = new ProductionOutputField();

                pofMovLat.StrName = TagBleConstants.getLocalizedParameterName(TagQpConstants.KEY_TAG_QP_MOV_LAT);
                pofMovLat.StrField = TagQpConstants.KEY_TAG_QP_MOV_LAT;
                pofMovLat.BChecked = false;
                this.outputList.Add(pofMovLat);
            }
        }


        /// <summary>
        /// Update The output list with Wirepas informations
        /// </summary>
        /// <param name="config"></param>
        private void updateWirepasList(TagWleConfig config)
        {
            // The older configuration wraps each setting in an object that has a default_value,
            // and a row is offered only when that default_value is non-null. Each property object
            // is dereferenced without a null check, so all of them are expected to exist on
            // config.properties. The enable row is optional.
            if (config.properties.enable.default_value != null)
            {
                ProductionOutputField pofEnable = new ProductionOutputField();

                pofEnable.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ENABLE);
                pofEnable.StrField = TagWleConstants.KEY_TAG_WP_ENABLE;
                pofEnable.BChecked = false;
                this.outputList.Add(pofEnable);
            }

            // rtls and v101_en_rtls below map to different keys, KEY_TAG_WP_ENABLE_RTLS and
            // KEY_TAG_WP_ENABLE_RTLS_V101, so a configuration defining both offers two separate
            // rows.
            if (config.properties.rtls.default_value != null)
            {
                ProductionOutputField pofEnableRtls = new ProductionOutputField();

                pofEnableRtls.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ENABLE_RTLS);
                pofEnableRtls.StrField = TagWleConstants.KEY_TAG_WP_ENABLE_RTLS;
                pofEnableRtls.BChecked = false;
                this.outputList.Add(pofEnableRtls);
            }
            // Long-sleep enable and period are separate optional rows; ticking one does not export
            // the other.
            if (config.properties.longSleepEN.default_value != null)
            {
                ProductionOutputField pofLongSleepEnable = new ProductionOutputField();

                pofLongSleepEnable.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_LONG_SLEEP_ENABLE);
                pofLongSleepEnable.StrField = TagWleConstants.KEY_TAG_WP_LONG_SLEEP_ENABLE;
                pofLongSleepEnable.BChecked = false;
                this.outputList.Add(pofLongSleepEnable);
            }

            if (config.properties.longSleepPeriod.default_value != null)
            {
                ProductionOutputField pofLSPeriod = new ProductionOutputField();

                pofLSPeriod.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_LONG_SLEEP_PERIOD);
                pofLSPeriod.StrField = TagWleConstants.KEY_TAG_WP_LONG_SLEEP_PERIOD;
                pofLSPeriod.BChecked = false;
                this.outputList.Add(pofLSPeriod);
            }

            if (config.properties.v101_en_rtls.default_value != null)
            {
                ProductionOutputField pofRTLSv101 = new ProductionOutputField();

                pofRTLSv101.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ENABLE_RTLS_V101);
                pofRTLSv101.StrField = TagWleConstants.KEY_TAG_WP_ENABLE_RTLS_V101;
                pofRTLSv101.BChecked = false;
                this.outputList.Add(pofRTLSv101);
            }

            // format, v100_pmin, v100_pmax and period are all optional rows, offered in this
            // order.
            if (config.properties.format.default_value != null)
            {
                ProductionOutputField pofFormat = new ProductionOutputField();
                pofFormat.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_FORMAT);
                pofFormat.StrField = TagWleConstants.KEY_TAG_WP_FORMAT;
                pofFormat.BChecked = false;
                this.outputList.Add(pofFormat);
            }

            if (config.properties.v100_pmin.default_value != null)
            {
                ProductionOutputField pofPmin = new ProductionOutputField();
                pofPmin.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_PMIN);
                pofPmin.StrField = TagWleConstants.KEY_TAG_WP_PMIN;
                pofPmin.BChecked = false;
                this.outputList.Add(pofPmin);
            }

            if (config.properties.v100_pmax.default_value != null)
            {
                ProductionOutputField pofPmax = new ProductionOutputField();
                pofPmax.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_PMAX);
                pofPmax.StrField = TagWleConstants.KEY_TAG_WP_PMAX;
                pofPmax.BChecked = false;
                this.outputList.Add(pofPmax);
            }

            if (config.properties.period.default_value != null)
            {
                ProductionOutputField pofPeriod = new ProductionOutputField();
                pofPeriod.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_PERIOD);
                pofPeriod.StrField = TagWleConstants.KEY_TAG_WP_PERIOD;
                pofPeriod.BChecked = false;
                this.outputList.Add(pofPeriod);
            }

            // accThres and v100_threshold map to KEY_TAG_WP_THRESHOLD and
            // KEY_TAG_WP_V100_THRESHOLD, two distinct keys, so both rows can appear side by side.
            if (config.properties.accThres.default_value != null)
            {
                ProductionOutputField pofThres = new ProductionOutputField();
                pofThres.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_THRESHOLD);
                pofThres.StrField = TagWleConstants.KEY_TAG_WP_THRESHOLD;
                pofThres.BChecked = false;
                this.outputList.Add(pofThres);
            }
            if (config.properties.v100_threshold.default_value != null)
            {
                ProductionOutputField pofv100Thres = new ProductionOutputField();
                pofv100Thres.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_V100_THRESHOLD);
                pofv100Thres.StrField = TagWleConstants.KEY_TAG_WP_V100_THRESHOLD;
                pofv100Thres.BChecked = false;
                this.outputList.Add(pofv100Thres);
            }

            // In this overload the name is optional, unchecked and editable, whereas the Quuppa
            // and Bluetooth builders lock their name rows in the checked state.
            if (config.properties.name.default_value != null)
            {
                ProductionOutputField pofName = new ProductionOutputField();
                pofName.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_NAME);
                pofName.StrField = TagWleConstants.KEY_TAG_WP_NAME;
                pofName.BChecked = false;
                this.outputList.Add(pofName);
            }

            // The identifying network settings start here. v100_id, v100_add, networkID,
            // v100_chan, networkChannel, v100_class and v101_class are each added checked with
            // BEnabled cleared, so every one the configuration defines is exported.
            if (config.properties.v100_id.default_value != null)
            {
                ProductionOutputField pofId = new ProductionOutputField();
                pofId.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ID);
                pofId.StrField = TagWleConstants.KEY_TAG_WP_ID;
                pofId.BChecked = true;
                pofId.BEnabled = false;
                this.outputList.Add(pofId);
            }

            if (config.properties.v100_add.default_value != null)
            {
                ProductionOutputField pofAddress = new ProductionOutputField();
                pofAddress.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ADDRESS);
                pofAddress.StrField = TagWleConstants.KEY_TAG_WP_ADDRESS;
                pofAddress.BChecked = true;
                pofAddress.BEnabled = false;
                this.outputList.Add(pofAddress);
            }

            // networkID uses its own key, KEY_TAG_WP_NETWORK_ID, separate from v100_id's
            // KEY_TAG_WP_ID, so a configuration defining both exports both.
            if (config.properties.networkID.default_value != null)
            {
                ProductionOutputField pofnwId = new ProductionOutputField();
                pofnwId.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_NETWORK_ID);
                pofnwId.StrField = TagWleConstants.KEY_TAG_WP_NETWORK_ID;
                pofnwId.BChecked = true;
                pofnwId.BEnabled = false;
                this.outputList.Add(pofnwId);
            }

            if (config.properties.v100_chan.default_value != null)
            {
                ProductionOutputField pofChannel = new ProductionOutputField();
                pofChannel.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_CHANNEL);
                pofChannel.StrField = TagWleConstants.KEY_TAG_WP_CHANNEL;
                pofChannel.BChecked = true;
                pofChannel.BEnabled = false;
                this.outputList.Add(pofChannel);
            }

            // networkChannel and v100_chan likewise map to separate keys, and both are mandatory
            // when present.
            if (config.properties.networkChannel.default_value != null)
            {
                ProductionOutputField pofnwchan = new ProductionOutputField();
                pofnwchan.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_NETWORK_CHANNEL);
                pofnwchan.StrField = TagWleConstants.KEY_TAG_WP_NETWORK_CHANNEL;
                pofnwchan.BChecked = true;
                pofnwchan.BEnabled = false;
                this.outputList.Add(pofnwchan);
            }

            if (config.properties.v100_class.default_value != null)
            {
                ProductionOutputField pofClassv100 = new ProductionOutputField();
                pofClassv100.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_CLASS_100);
                pofClassv100.StrField = TagWleConstants.KEY_TAG_WP_CLASS_100;
                pofClassv100.BChecked = true;
                pofClassv100.BEnabled = false;
                this.outputList.Add(pofClassv100);
            }

            if (config.properties.v101_class.default_value != null)
            {
                ProductionOutputField pofClassv101 = new ProductionOutputField();
                pofClassv101.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_CLASS_101);
                pofClassv101.StrField = TagWleConstants.KEY_TAG_WP_CLASS_101;
                pofClassv101.BChecked = true;
                pofClassv101.BEnabled = false;
                this.outputList.Add(pofClassv101);
            }

            // Everything after the class rows is optional again: mode, the role settings and the
            // BLE settings are unchecked and editable.
            if (config.properties.mode.default_value != null)
            {
                ProductionOutputField pofMode = new ProductionOutputField();
                pofMode.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_MODE);
                pofMode.StrField = TagWleConstants.KEY_TAG_WP_MODE;
                pofMode.BChecked = false;
                this.outputList.Add(pofMode);
            }

            if (config.properties.v100_role.default_value != null)
            {
                ProductionOutputField pofRolev100 = new ProductionOutputField();
                pofRolev100.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ROLE_V100);
                pofRolev100.StrField = TagWleConstants.KEY_TAG_WP_ROLE_V100;
                pofRolev100.BChecked = false;
                this.outputList.Add(pofRolev100);
            }

            // Three role keys can coexist: v100_role, noderole (KEY_TAG_WP_ROLE_OLD) and
            // nodeRoleFlag (KEY_TAG_WP_NODE_ROLE_FLAG), each behind its own default_value test.
            if (config.properties.noderole.default_value != null)
            {
                ProductionOutputField pofRoleold = new ProductionOutputField();
                pofRoleold.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ROLE_OLD);
                pofRoleold.StrField = TagWleConstants.KEY_TAG_WP_ROLE_OLD;
                pofRoleold.BChecked = false;
                this.outputList.Add(pofRoleold);
            }

            if (config.properties.nodeRoleFlag.default_value != null)
            {
                ProductionOutputField pofRole = new ProductionOutputField();
                pofRole.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_NODE_ROLE_FLAG);
                pofRole.StrField = TagWleConstants.KEY_TAG_WP_NODE_ROLE_FLAG;
                pofRole.BChecked = false;
                this.outputList.Add(pofRole);
            }

            // The BLE settings come in pairs, each with an unprefixed key and an _OLD key:
            // v100_ble_enabe with bleAdv, v100_ble_name with bleName, v100_ble_adverting_interval
            // with advRec, and v100_ble_power with power.
            if (config.properties.v100_ble_enabe.default_value != null)
            {
                ProductionOutputField pofbleenable = new ProductionOutputField();
                pofbleenable.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_ENABLE_STATE);
                pofbleenable.StrField = TagWleConstants.KEY_TAG_WP_BLE_ENABLE_STATE;
                pofbleenable.BChecked = false;
                this.outputList.Add(pofbleenable);
            }

            if (config.properties.bleAdv.default_value != null)
            {
                ProductionOutputField pofbleenableold = new ProductionOutputField();
                pofbleenableold.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_ENABLE_STATE_OLD);
                pofbleenableold.StrField = TagWleConstants.KEY_TAG_WP_BLE_ENABLE_STATE_OLD;
                pofbleenableold.BChecked = false;
                this.outputList.Add(pofbleenableold);
            }

            if (config.properties.v100_ble_name.default_value != null)
            {
                ProductionOutputField pofBleName = new ProductionOutputField();
                pofBleName.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_NAME);
                pofBleName.StrField = TagWleConstants.KEY_TAG_WP_BLE_NAME;
                pofBleName.BChecked = false;
                this.outputList.Add(pofBleName);
            }

            if (config.properties.bleName.default_value != null)
            {
                ProductionOutputField pofBLEnameold = new ProductionOutputField();
                pofBLEnameold.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_NAME_OLD);
                pofBLEnameold.StrField = TagWleConstants.KEY_TAG_WP_BLE_NAME_OLD;
                pofBLEnameold.BChecked = false;
                this.outputList.Add(pofBLEnameold);
            }

            // Advertising-interval pair: v100_ble_adverting_interval gives
            // KEY_TAG_WP_BLE_EMIT_PERIOD and advRec gives KEY_TAG_WP_BLE_EMIT_PERIOD_OLD.
            if (config.properties.v100_ble_adverting_interval.default_value != null)
            {
                ProductionOutputField pofBLEadvInțerval = new ProductionOutputField();
                pofBLEadvInțerval.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_EMIT_PERIOD);
                pofBLEadvInțerval.StrField = TagWleConstants.KEY_TAG_WP_BLE_EMIT_PERIOD;
                pofBLEadvInțerval.BChecked = false;
                this.outputList.Add(pofBLEadvInțerval);
            }

            if (config.properties.advRec.default_value != null)
            {
                ProductionOutputField pofBLEadvIntervalOld = new ProductionOutputField();
                pofBLEadvIntervalOld.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_EMIT_PERIOD_OLD);
                pofBLEadvIntervalOld.StrField = TagWleConstants.KEY_TAG_WP_BLE_EMIT_PERIOD_OLD;
                pofBLEadvIntervalOld.BChecked = false;
                this.outputList.Add(pofBLEadvIntervalOld);
            }

            // Power pair closes this overload. v100_ble_power and power give KEY_TAG_WP_BLE_POWER
            // and its _OLD variant, both optional.
            if (config.properties.v100_ble_power.default_value != null)
            {
                ProductionOutputField pofBLEPower = new ProductionOutputField();
                pofBLEPower.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_POWER);
                pofBLEPower.StrField = TagWleConstants.KEY_TAG_WP_BLE_POWER;
                pofBLEPower.BChecked = false;
                this.outputList.Add(pofBLEPower);
            }
            if (config.properties.power.default_value != null)
            {
                ProductionOutputField pofBLEPowerOld = new ProductionOutputField();
                pofBLEPowerOld.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_POWER_OLD);
                pofBLEPowerOld.StrField = TagWleConstants.KEY_TAG_WP_BLE_POWER_OLD;
                pofBLEPowerOld.BChecked = false;
                this.outputList.Add(pofBLEPowerOld);
            }

        }

        /// <summary>
        /// Updtae The output list with Wirepas V110 informations
        /// </summary>
        /// <param name="config"></param>
        private void updateWirepasList(TagWle config)
        {

            // The V110 configuration exposes plain properties, so the presence test is on the
            // property itself rather than on a default_value. Id, Add, Chan and Class come first
            // and are locked checked; every later row is optional.
            if (config.properties.Id != null)
            {
                ProductionOutputField pofId = new ProductionOutputField();
                pofId.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ID_110);
                pofId.StrField = TagWleConstants.KEY_TAG_WP_ID_110;
                pofId.BChecked = true;
                pofId.BEnabled = false;
                this.outputList.Add(pofId);
            }
            if (config.properties.Add != null)
            {
                ProductionOutputField pofAdd = new ProductionOutputField();
                pofAdd.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ADDRESS_110);
                pofAdd.StrField = TagWleConstants.KEY_TAG_WP_ADDRESS_110;
                pofAdd.BChecked = true;
                pofAdd.BEnabled = false;
                this.outputList.Add(pofAdd);
            }
            if (config.properties.Chan != null)
            {
                ProductionOutputField pofChan = new ProductionOutputField();
                pofChan.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_CHANNEL_110);
                pofChan.StrField = TagWleConstants.KEY_TAG_WP_CHANNEL_110;
                pofChan.BChecked = true;
                pofChan.BEnabled = false;
                this.outputList.Add(pofChan);
            }
            if (config.properties.Class != null)
            {
                ProductionOutputField pofClass = new ProductionOutputField();
                pofClass.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_CLASS_110);
                pofClass.StrField = TagWleConstants.KEY_TAG_WP_CLASS_110;
                pofClass.BChecked = true;
                pofClass.BEnabled = false;
                this.outputList.Add(pofClass);
            }
            // EN and Role use the _110 and V110 keys, so they do not collide with the keys the
            // older overload produces for similar settings.
            if (config.properties.EN != null)
            {
                ProductionOutputField pofEn = new ProductionOutputField();
                pofEn.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ENABLE_110);
                pofEn.StrField = TagWleConstants.KEY_TAG_WP_ENABLE_110;
                pofEn.BChecked = false;
                this.outputList.Add(pofEn);
            }

            if (config.properties.Role != null)
            {
                ProductionOutputField pofRole = new ProductionOutputField();
                pofRole.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ROLE_V110);
                pofRole.StrField = TagWleConstants.KEY_TAG_WP_ROLE_V110;
                pofRole.BChecked = false;
                this.outputList.Add(pofRole);
            }
            // Pmin and Pmax use KEY_TAG_WP_PMIN and KEY_TAG_WP_PMAX, the same keys the older
            // overload emits for v100_pmin and v100_pmax.
            if (config.properties.Pmin != null)
            {
                ProductionOutputField pofPmin = new ProductionOutputField();
                pofPmin.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_PMIN);
                pofPmin.StrField = TagWleConstants.KEY_TAG_WP_PMIN;
                pofPmin.BChecked = false;
                this.outputList.Add(pofPmin);
            }
            if (config.properties.Pmax != null)
            {
                ProductionOutputField pofPmax = new ProductionOutputField();
                pofPmax.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_PMAX);
                pofPmax.StrField = TagWleConstants.KEY_TAG_WP_PMAX;
                pofPmax.BChecked = false;
                this.outputList.Add(pofPmax);
            }
            // Format, Thres and Level are optional and use keys specific to this configuration
            // shape.
            if (config.properties.Format != null)
            {
                ProductionOutputField pofFormat = new ProductionOutputField();
                pofFormat.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_FORMAT_110);
                pofFormat.StrField = TagWleConstants.KEY_TAG_WP_FORMAT_110;
                pofFormat.BChecked = false;
                this.outputList.Add(pofFormat);
            }
            if (config.properties.Thres != null)
            {
                ProductionOutputField pofThres = new ProductionOutputField();
                pofThres.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_V110_THRESHOLD);
                pofThres.StrField = TagWleConstants.KEY_TAG_WP_V110_THRESHOLD;
                pofThres.BChecked = false;
                this.outputList.Add(pofThres);
            }
            if (config.properties.Level != null)
            {
                ProductionOutputField pofLevel = new ProductionOutputField();
                pofLevel.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_LEVEL);
                pofLevel.StrField = TagWleConstants.KEY_TAG_WP_LEVEL;
                pofLevel.BChecked = false;
                this.outputList.Add(pofLevel);
            }
            // EB, Name, Rec and Pwr map to the same BLE keys as v100_ble_enabe, v100_ble_name,
            // v100_ble_adverting_interval and v100_ble_power in the older overload. Both
            // configuration shapes therefore produce the same output keys for those settings.
            if (config.properties.EB != null)
            {
                ProductionOutputField pofBleEn = new ProductionOutputField();
                pofBleEn.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_ENABLE_STATE);
                pofBleEn.StrField = TagWleConstants.KEY_TAG_WP_BLE_ENABLE_STATE;
                pofBleEn.BChecked = false;
                this.outputList.Add(pofBleEn);
            }
            if (config.properties.BleFormat != null)
            {
                ProductionOutputField pofBleFormat = new ProductionOutputField();
                pofBleFormat.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_FORMAT);
                pofBleFormat.StrField = TagWleConstants.KEY_TAG_WP_BLE_FORMAT;
                pofBleFormat.BChecked = false;
                this.outputList.Add(pofBleFormat);
            }
            if (config.properties.Name != null)
            {
                ProductionOutputField pofBleName = new ProductionOutputField();
                pofBleName.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_NAME);
                pofBleName.StrField = TagWleConstants.KEY_TAG_WP_BLE_NAME;
                pofBleName.BChecked = false;
                this.outputList.Add(pofBleName);
            }
            // UUID, Major and Minor are optional here and do not depend on any frame format,
            // unlike the Bluetooth builder, which locks them only for i_BEACON_FRAME.
            if (config.properties.UUID != null)
            {
                ProductionOutputField pofBleUuid = new ProductionOutputField();
                pofBleUuid.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_UUID);
                pofBleUuid.StrField = TagWleConstants.KEY_TAG_WP_UUID;
                pofBleUuid.BChecked = false;
                this.outputList.Add(pofBleUuid);
            }
            if (config.properties.Major != null)
            {
                ProductionOutputField pofBleMajor = new ProductionOutputField();
                pofBleMajor.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_MAJOR);
                pofBleMajor.StrField = TagWleConstants.KEY_TAG_WP_MAJOR;
                pofBleMajor.BChecked = false;
                this.outputList.Add(pofBleMajor);
            }
            if (config.properties.Minor != null)
            {
                ProductionOutputField pofBleMinor = new ProductionOutputField();
                pofBleMinor.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_MINOR);
                pofBleMinor.StrField = TagWleConstants.KEY_TAG_WP_MINOR;
                pofBleMinor.BChecked = false;
                this.outputList.Add(pofBleMinor);
            }
            if (config.properties.Rec != null)
            {
                ProductionOutputField pofBleAdvInterval = new ProductionOutputField();
                pofBleAdvInterval.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_EMIT_PERIOD);
                pofBleAdvInterval.StrField = TagWleConstants.KEY_TAG_WP_BLE_EMIT_PERIOD;
                pofBleAdvInterval.BChecked = false;
                this.outputList.Add(pofBleAdvInterval);
            }
            if (config.properties.Pwr != null)
            {
                ProductionOutputField pofBlePwr = new ProductionOutputField();
                pofBlePwr.StrName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_POWER);
                pofBlePwr.StrField = TagWleConstants.KEY_TAG_WP_BLE_POWER;
                pofBlePwr.BChecked = false;
                this.outputList.Add(pofBlePwr);
            }
        }

        /// <summary>
        /// Update the output list with Bluetooth information
        /// </summary>
        /// <param name="config"></param>
        private void updateBluetoothList (TagBleBase300 config)
        {
            // The KEY_TAG_BLE_MAC_ADD row is added unconditionally and locked, before any property
            // test. Every list built through this method therefore starts with it, and it is
            // always the first key in OutputFileFields.
            ProductionOutputField pofMac = new ProductionOutputField();
            pofMac.StrName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_MAC_ADD);
            pofMac.StrField = TagBleConstants.KEY_TAG_BLE_MAC_ADD;
            pofMac.BChecked = true;
            pofMac.BEnabled = false;
            this.outputList.Add(pofMac);

            // Name is the second mandatory Bluetooth field, added checked with BEnabled cleared
            // when the configuration sets it.
            if (config.properties.Name != null)
            {
                ProductionOutputField pofName = new ProductionOutputField();
                pofName.StrName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_NAME);
                pofName.StrField = TagBleConstants.KEY_TAG_BLE_NAME;
                pofName.BChecked = true;
                pofName.BEnabled = false;
                this.outputList.Add(pofName);
            }

            // From EN down to BattVoltSR every row is optional: unchecked, editable and offered
            // only when its property is non-null.
            if (config.properties.EN != null)
            {
                ProductionOutputField pofEn = new ProductionOutputField();
                pofEn.StrName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_ENABLE);
                pofEn.StrField = TagBleConstants.KEY_TAG_BLE_ENABLE;
                pofEn.BChecked = false;
                this.outputList.Add(pofEn);
            }

            if (config.properties.Power != null)
            {
                ProductionOutputField pofPwr = new ProductionOutputField();
                pofPwr.StrName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_POWER);
                pofPwr.StrField = TagBleConstants.KEY_TAG_BLE_POWER;
                pofPwr.BChecked = false;
                this.outputList.Add(pofPwr);
            }
            if (config.properties.Format != null)
            {
                ProductionOutputField pofFormat = new ProductionOutputField();
                pofFormat.StrName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_FORMAT);
                pofFormat.StrField = TagBleConstants.KEY_TAG_BLE_FORMAT;
                pofFormat.BChecked = false;
                this.outputList.Add(pofFormat);
            }

            if (config.properties.LogEN != null)
            {
                ProductionOutputField pofLogEn = new ProductionOutputField();
                pofLogEn.StrName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_LOG_ENABLE);
                pofLogEn.StrField = TagBleConstants.KEY_TAG_BLE_LOG_ENABLE;
                pofLogEn.BChecked = false;
                this.outputList.Add(pofLogEn);
            }
            if (config.properties.LogRec != null)
            {
                ProductionOutputField pofLogRec = new ProductionOutputField();
                pofLogRec.StrName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_LOG_REC);
                pofLogRec.StrField = TagBleConstants.KEY_TAG_BLE_LOG_REC;
                pofLogRec.BChecked = false;
                this.outputList.Add(pofLogRec);
            }

            // Accelerometer threshold, MagLat, MovLat and EvtRec are separate optional rows in
            // this fixed order.
            if (config.properties.AccThresh != null)
            {
                ProductionOutputField pofAccThres = new ProductionOutputField();
                pofAccThres.StrName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_ACC_THRES);
                pofAccThres.StrField = TagBleConstants.KEY_TAG_BLE_ACC_THRES;
                pofAccThres.BChecked = false;
                this.outputList.Add(pofAccThres);
            }

            if (config.properties.MagLat != null)
            {
                ProductionOutputField pofMagLat = new ProductionOutputField();
                pofMagLat.StrName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_MAG_LAT);
                pofMagLat.StrField = TagBleConstants.KEY_TAG_BLE_MAG_LAT;
                pofMagLat.BChecked = false;
                this.outputList.Add(pofMagLat);
            }

            if (config.properties.MovLat != null)
            {
                ProductionOutputField pofMovLat = new ProductionOutputField();
                pofMovLat.StrName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_MOV_LAT);
                pofMovLat.StrField = TagBleConstants.KEY_TAG_BLE_MOV_LAT;
                pofMovLat.BChecked = false;
                this.outputList.Add(pofMovLat);
            }

            if (config.properties.EvtRec != null)
            {
                ProductionOutputField pofEvtRec = new ProductionOutputField();
                pofEvtRec.StrName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_EVT_REC);
                pofEvtRec.StrField = TagBleConstants.KEY_TAG_BLE_EVT_REC;
                pofEvtRec.BChecked = false;
                this.outputList.Add(pofEvtRec);
            }

            if (config.properties.NbITFrames != null)
            {
                ProductionOutputField pofNbInFrames = new ProductionOutputField();
                pofNbInFrames.StrName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_IT_FR);
                pofNbInFrames.StrField = TagBleConstants.KEY_TAG_BLE_IT_FR;
                pofNbInFrames.BChecked = false;
                this.outputList.Add(pofNbInFrames);
            }

            if (config.properties.PirSenseLvl != null)
            {
                ProductionOutputField pofPirSense = new ProductionOutputField();
                pofPirSense.StrName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_PIR_LVL);
                pofPirSense.StrField = TagBleConstants.KEY_TAG_BLE_PIR_LVL;
                pofPirSense.BChecked = false;
                this.outputList.Add(pofPirSense);
            }

            // AdvRec, MfrData and MfrID are optional, each with its own key, so the manufacturer
            // data and manufacturer ID can be exported independently.
            if (config.properties.AdvRec != null)
            {
                ProductionOutputField pofAdvRec = new ProductionOutputField();
                pofAdvRec.StrName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_ADVERTISING);
                pofAdvRec.StrField = TagBleConstants.KEY_TAG_BLE_ADVERTISING;
                pofAdvRec.BChecked = false;
                this.outputList.Add(pofAdvRec);
            }
            if (config.properties.MfrData != null)
            {
                ProductionOutputField pofManData = new ProductionOutputField();
                pofManData.StrName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_MAN_DATA);
                pofManData.StrField = TagBleConstants.KEY_TAG_BLE_MAN_DATA;
                pofManData.BChecked = false;
                this.outputList.Add(pofManData);
            }

            if (config.properties.MfrID != null)
            {
                ProductionOutputField pofManId = new ProductionOutputField();
                pofManId.StrName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_MAN_ID);
                pofManId.StrField = TagBleConstants.KEY_TAG_BLE_MAN_ID;
                pofManId.BChecked = false;
                this.outputList.Add(pofManId);
            }

            if (config.properties.BattVoltSR != null)
            {
                ProductionOutputField pofBattVoltSr = new ProductionOutputField();
                pofBattVoltSr.StrName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_BATT_VOLTAGE_SR);
                pofBattVoltSr.StrField = TagBleConstants.KEY_TAG_BLE_BATT_VOLTAGE_SR;
                pofBattVoltSr.BChecked = false;
                this.outputList.Add(pofBattVoltSr);
            }

            // Identifier rows depend on the frame format chosen in
            // production.Informations.TagBluetoothEntry, not only on the configuration.
            // i_BEACON_FRAME adds UUID, Major and Minor; EDDYSTONE_EUID adds NID and BID; any
            // other format adds neither group even when those properties are set. Example:
            // EDDYSTONE_EUID with both UUID and NID set adds only the NID row.
            if (this.production.Informations.TagBluetoothEntry.ETagTargetType.Equals(EnuTagBleFormat.i_BEACON_FRAME))
            {

                // Within the chosen format each identifier is mandatory, checked and locked, but
                // is still offered only when its property is non-null.
                if (config.properties.UUID!= null)
                {
                    ProductionOutputField pofBleUuid = new ProductionOutputField();
                    pofBleUuid.StrName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_UUID);
                    pofBleUuid.StrField = TagBleConstants.KEY_TAG_BLE_UUID;
                    pofBleUuid.BChecked = true;
                    pofBleUuid.BEnabled = false;
                    this.outputList.Add(pofBleUuid);
                }

                if (config.properties.Major != null)
                {
                    ProductionOutputField pofBleMajor = new ProductionOutputField();
                    pofBleMajor.StrName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_MAJOR);
                    pofBleMajor.StrField = TagBleConstants.KEY_TAG_BLE_MAJOR;
                    pofBleMajor.BChecked = true;
                    pofBleMajor.BEnabled = false;
                    this.outputList.Add(pofBleMajor);
                }

                if (config.properties.Minor != null)
                {
                    ProductionOutputField pofBleMinor = new ProductionOutputField();
                    pofBleMinor.StrName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_MINOR);
                    pofBleMinor.StrField = TagBleConstants.KEY_TAG_BLE_MINOR;
                    pofBleMinor.BChecked = true;
                    pofBleMinor.BEnabled = false;
                    this.outputList.Add(pofBleMinor);
                }


            }else if (this.production.Informations.TagBluetoothEntry.ETagTargetType.Equals(EnuTagBleFormat.EDDYSTONE_EUID))
            {
                // NID and BID rows for EDDYSTONE_EUID, both locked checked, and added NID first.
                if (config.properties.NID!= null)
                {
                    ProductionOutputField pofBleNid = new ProductionOutputField();
                    pofBleNid.StrName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_NID);
                    pofBleNid.StrField = TagBleConstants.KEY_TAG_BLE_NID;
                    pofBleNid.BChecked = true;
                    pofBleNid.BEnabled = false;
                    this.outputList.Add(pofBleNid);
                }
                if (config.properties.BID != null)
                {
                    ProductionOutputField pofBleBid = new ProductionOutputField();
                    pofBleBid.StrName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_BID);
                    pofBleBid.StrField = TagBleConstants.KEY_TAG_BLE_BID;
                    pofBleBid.BChecked = true;
                    pofBleBid.BEnabled = false;
                    this.outputList.Add(pofBleBid);
                }
            }
        }

        /// <summary>
        /// Update The output list with Elason information
        /// </summary>
        /// <param name="config"></param>
        private void updateElasonList (JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration.TagElasonBase config)
        {

            // This method is reached for any technology whenever the configuration is a
            // TagElasonBase, so the KEY_TAG_BLE_MAC_ADD row is added only for Bluetooth and comes
            // first in that case.
            if (production.Informations.ETargetTechno.Equals(JalnotorTagTechno.Ble))
            {
                ProductionOutputField pofMac = new ProductionOutputField();
                pofMac.StrName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_MAC_ADD);
                pofMac.StrField = TagBleConstants.KEY_TAG_BLE_MAC_ADD;
                pofMac.BChecked = true;
                pofMac.BEnabled = false;
                this.outputList.Add(pofMac);
            }

            // The name row depends on technology. Under Wirepas it is BChecked false and BEnabled
            // true, so it is optional. Under any other technology it is checked and locked.
            // Example: Ble gives BChecked true and BEnabled false, so KEY_TAG_NAME is always
            // exported.
            if (config.properties.name != null)
            {
                ProductionOutputField pofName = new ProductionOutputField();
                pofName.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_NAME);
                pofName.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_NAME;
                pofName.BChecked = !production.Informations.ETargetTechno.Equals(JalnotorTagTechno.Wirepas);
                pofName.BEnabled = production.Informations.ETargetTechno.Equals(JalnotorTagTechno.Wirepas);
                this.outputList.Add(pofName);
            }
            // indentifiant_wp is locked in the checked state under every technology, as long as
            // the configuration sets it.
            if (config.properties.indentifiant_wp != null)
            {
                ProductionOutputField pofWP = new ProductionOutputField();
                pofWP.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_ID_WIREPAS);
                pofWP.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_ID_WIREPAS;
                pofWP.BChecked = true;
                pofWP.BEnabled = false;
                this.outputList.Add(pofWP);
            }
            // manufacturer_data_number is optional even though it sits among mandatory rows; its
            // position only affects ordering once it is ticked.
            if (config.properties.manufacturer_data_number != null)
            {
                ProductionOutputField pofManNum = new ProductionOutputField();
                pofManNum.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_MANUFACTURER_DATA_NUM);
                pofManNum.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_MANUFACTURER_DATA_NUM;
                pofManNum.BChecked = false;
                this.outputList.Add(pofManNum);
            }
            // network_address, network_channel and network_class are mandatory when present and
            // are added in that order.
            if (config.properties.network_address != null)
            {
                ProductionOutputField pofNetAdd = new ProductionOutputField();
                pofNetAdd.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_WP_NETWORK_ADDR);
                pofNetAdd.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_WP_NETWORK_ADDR;
                pofNetAdd.BChecked = true;
                pofNetAdd.BEnabled = false;
                this.outputList.Add(pofNetAdd);
            }
            if (config.properties.network_channel != null)
            {
                ProductionOutputField pofnwChan = new ProductionOutputField();
                pofnwChan.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_WP_NETWORK_CHANNEL);
                pofnwChan.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_WP_NETWORK_CHANNEL;
                pofnwChan.BChecked = true;
                pofnwChan.BEnabled = false;
                this.outputList.Add(pofnwChan);
            }
            if (config.properties.network_class != null)
            {
                ProductionOutputField pofnwClass = new ProductionOutputField();
                pofnwClass.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_WP_NETWORK_CLASS);
                pofnwClass.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_WP_NETWORK_CLASS;
                pofnwClass.BChecked = true;
                pofnwClass.BEnabled = false;
                this.outputList.Add(pofnwClass);
            }
            // lora_deveui, lora_appeui and lora_appkey are likewise mandatory when present,
            // regardless of the target technology.
            if (config.properties.lora_deveui != null)
            {
                ProductionOutputField pofDevEUI = new ProductionOutputField();
                pofDevEUI.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_LORA_DEVEUI);
                pofDevEUI.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_LORA_DEVEUI;
                pofDevEUI.BChecked = true;
                pofDevEUI.BEnabled = false;
                this.outputList.Add(pofDevEUI);
            }
            if (config.properties.lora_appeui != null)
            {
                ProductionOutputField pofAppEUI = new ProductionOutputField();
                pofAppEUI.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_LORA_APPEUI);
                pofAppEUI.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_LORA_APPEUI;
                pofAppEUI.BChecked = true;
                pofAppEUI.BEnabled = false;
                this.outputList.Add(pofAppEUI);
            }
            if (config.properties.lora_appkey != null)
            {
                ProductionOutputField pofAppKey = new ProductionOutputField();
                pofAppKey.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_LORA_APPKEY);
                pofAppKey.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_LORA_APPKEY;
                pofAppKey.BChecked = true;
                pofAppKey.BEnabled = false;
                this.outputList.Add(pofAppKey);
            }
            // Beacon identifier rows need both Bluetooth technology and the matching frame format.
            // Under any other technology the format is never consulted, so no beacon rows appear
            // there even if the properties are set.
            if (production.Informations.ETargetTechno.Equals(JalnotorTagTechno.Ble)
                && this.production.Informations.TagBluetoothEntry.ETagTargetType.Equals(EnuTagBleFormat.i_BEACON_FRAME))
            {

                        // ibeacon_uuid, ibeacon_major and ibeacon_minor are each locked checked
                        // and use TagElasonConstants keys, not the TagBleConstants keys of
                        // updateBluetoothList.
                        if (config.properties.ibeacon_uuid != null)
                        {
                            ProductionOutputField pofUuid = new ProductionOutputField();
                            pofUuid.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_IBEACON_UUID);
                            pofUuid.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_IBEACON_UUID;
                            pofUuid.BChecked = true;
                            pofUuid.BEnabled = false;
                            this.outputList.Add(pofUuid);
                        }
                        if (config.properties.ibeacon_major != null)
                        {
                            ProductionOutputField pofMajor = new ProductionOutputField();
                            pofMajor.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_IBEACON_MAJOR);
                            pofMajor.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_IBEACON_MAJOR;
                            pofMajor.BChecked = true;
                            pofMajor.BEnabled = false;
                            this.outputList.Add(pofMajor);
                        }
                        if (config.properties.ibeacon_minor != null)
                        {
                            ProductionOutputField pofMinor = new ProductionOutputField();
                            pofMinor.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_IBEACON_MINOR);
                            pofMinor.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_IBEACON_MINOR;
                            pofMinor.BChecked = true;
                            pofMinor.BEnabled = false;
                            this.outputList.Add(pofMinor);
                        }
                
             }else if (production.Informations.ETargetTechno.Equals(JalnotorTagTechno.Ble)
                && this.production.Informations.TagBluetoothEntry.ETagTargetType.Equals(EnuTagBleFormat.EDDYSTONE_EUID))
            {

                            // eddystone_nid and eddystone_bid are the EDDYSTONE_EUID counterparts
                            // and are locked in the same way.
                            if (config.properties.eddystone_nid != null)
                            {
                                ProductionOutputField pofNid = new ProductionOutputField();
                                pofNid.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_EDDYSTONE_NID);
                                pofNid.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_EDDYSTONE_NID;
                                pofNid.BChecked = true;
                                pofNid.BEnabled = false;
                                this.outputList.Add(pofNid);
                            }
                            if (config.properties.eddystone_bid != null)
                            {
                                ProductionOutputField pofBid = new ProductionOutputField();
                                pofBid.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_EDDYSTONE_BID);
                                pofBid.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_EDDYSTONE_BID;
                                pofBid.BChecked = true;
                                pofBid.BEnabled = false;
                                this.outputList.Add(pofBid);
                            }
            }

            // From here the rows are optional again, unchecked and editable. lora_class is the
            // only exception below.
            if (config.properties.enable != null)
            {
                ProductionOutputField pofEnable = new ProductionOutputField();
                pofEnable.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_ENABLE_TAG);
                pofEnable.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_ENABLE_TAG;
                pofEnable.BChecked = false;
                this.outputList.Add(pofEnable);
            }
            if (config.properties.main_tx_power != null)
            {
                ProductionOutputField pofTxPwr = new ProductionOutputField();
                pofTxPwr.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_MAIN_TX_POWER);
                pofTxPwr.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_MAIN_TX_POWER;
                pofTxPwr.BChecked = false;
                this.outputList.Add(pofTxPwr);
            }
            // lora_class is mandatory when present, checked with BEnabled cleared, unlike the
            // other lora_* settings that follow.
            if (config.properties.lora_class != null)
            {
                ProductionOutputField pofLoraClass = new ProductionOutputField();
                pofLoraClass.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_LORACLASS);
                pofLoraClass.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_LORACLASS;
                pofLoraClass.BChecked = true;
                pofLoraClass.BEnabled = false;
                this.outputList.Add(pofLoraClass);
            }
            if (config.properties.lora_dr_mode != null)
            {
                ProductionOutputField pofLoraDrMode = new ProductionOutputField();
                pofLoraDrMode.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_LORA_DR_MODE);
                pofLoraDrMode.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_LORA_DR_MODE;
                pofLoraDrMode.BChecked = false;
                this.outputList.Add(pofLoraDrMode);
            }
            if (config.properties.lora_tx_ack != null)
            {
                ProductionOutputField pofLoraTx = new ProductionOutputField();
                pofLoraTx.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_LORA_TX_ACQ);
                pofLoraTx.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_LORA_TX_ACQ;
                pofLoraTx.BChecked = false;
                this.outputList.Add(pofLoraTx);
            }
            if (config.properties.tag_wp_role != null)
            {
                ProductionOutputField pofRole = new ProductionOutputField();
                pofRole.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_WP_ROLE);
                pofRole.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_WP_ROLE;
                pofRole.BChecked = false;
                this.outputList.Add(pofRole);
            }
            if (config.properties.qp_storage_longsleep!= null)
            {
                ProductionOutputField pofStrQp = new ProductionOutputField();
                pofStrQp.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_QP_STORAGE_LONGSLEEP);
                pofStrQp.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_QP_STORAGE_LONGSLEEP;
                pofStrQp.BChecked = false;
                this.outputList.Add(pofStrQp);
            }

            // tx_emit_period_1_ms and tx_emit_period_2_ms become two separate keys,
            // KEY_TAG_TX_EMIT_PERIOD_1 and KEY_TAG_TX_EMIT_PERIOD_2, so each one has to be ticked
            // on its own.
            if (config.properties.tx_emit_period_1_ms!= null)
            {
                ProductionOutputField pofPeriod1 = new ProductionOutputField();
                pofPeriod1.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_TX_EMIT_PERIOD_1);
                pofPeriod1.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_TX_EMIT_PERIOD_1;
                pofPeriod1.BChecked = false;
                this.outputList.Add(pofPeriod1);
            }
            if (config.properties.tx_emit_period_2_ms!= null)
            {
                ProductionOutputField pofPeriod2 = new ProductionOutputField();
                pofPeriod2.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_TX_EMIT_PERIOD_2);
                pofPeriod2.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_TX_EMIT_PERIOD_2;
                pofPeriod2.BChecked = false;
                this.outputList.Add(pofPeriod2);
            }
            if (config.properties.ble_frame_type!= null)
            {
                ProductionOutputField pofBleFormat = new ProductionOutputField();
                pofBleFormat.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_BLE_FRAME_TYPE);
                pofBleFormat.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_BLE_FRAME_TYPE;
                pofBleFormat.BChecked = false;
                this.outputList.Add(pofBleFormat);
            }
            if (config.properties.ble_tx_channels!= null)
            {
                ProductionOutputField pofBleChannel = new ProductionOutputField();
                pofBleChannel.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_BLE_TX_CHANNELS);
                pofBleChannel.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_BLE_TX_CHANNELS;
                pofBleChannel.BChecked = false;
                this.outputList.Add(pofBleChannel);
            }
            // emulated_ble_enable and emulated_ble_period are independent optional rows; exporting
            // the period does not bring the enable flag with it.
            if (config.properties.emulated_ble_enable!= null)
            {
                ProductionOutputField pofEenable = new ProductionOutputField();
                pofEenable.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_EMULATED_BLE_ENABLE);
                pofEenable.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_EMULATED_BLE_ENABLE;
                pofEenable.BChecked = false;
                this.outputList.Add(pofEenable);
            }
            if (config.properties.emulated_ble_period!= null)
            {
                ProductionOutputField pofEblePer = new ProductionOutputField();
                pofEblePer.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_EMULATED_BLE_PERIOD);
                pofEblePer.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_EMULATED_BLE_PERIOD;
                pofEblePer.BChecked = false;
                this.outputList.Add(pofEblePer);
            }
            // Battery-voltage settings: wp_battvoltage_period and battvoltage_in_sr each map to
            // their own optional key.
            if (config.properties.wp_battvoltage_period!= null)
            {
                ProductionOutputField pofBatterVoltage = new ProductionOutputField();
                pofBatterVoltage.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_WP_SEND_BATT_VOLTAGE_PERIOD);
                pofBatterVoltage.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_WP_SEND_BATT_VOLTAGE_PERIOD;
                pofBatterVoltage.BChecked = false;
                this.outputList.Add(pofBatterVoltage);
            }
            if (config.properties.battvoltage_in_sr!= null)
            {
                ProductionOutputField pofScanresp = new ProductionOutputField();
                pofScanresp.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_BATT_VOLTAGE_IN_SCANRESP);
                pofScanresp.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_BATT_VOLTAGE_IN_SCANRESP;
                pofScanresp.BChecked = false;
                this.outputList.Add(pofScanresp);
            }
            if (config.properties.manufacturer_data_enable!= null)
            {
                ProductionOutputField pofManEnable = new ProductionOutputField();
                pofManEnable.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_MANUFACTURER_DATA_ENABLE);
                pofManEnable.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_MANUFACTURER_DATA_ENABLE;
                pofManEnable.BChecked = false;
                this.outputList.Add(pofManEnable);
            }
            if (config.properties.data_transmit_mode!= null)
            {
                ProductionOutputField pofDataMode = new ProductionOutputField();
                pofDataMode.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_DATA_TRANSMIT_MODE);
                pofDataMode.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_DATA_TRANSMIT_MODE;
                pofDataMode.BChecked = false;
                this.outputList.Add(pofDataMode);
            }
            if (config.properties.event_tx_ms!= null)
            {
                ProductionOutputField pofEvtTx = new ProductionOutputField();
                pofEvtTx.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_EVENT_TX);
                pofEvtTx.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_EVENT_TX;
                pofEvtTx.BChecked = false;
                this.outputList.Add(pofEvtTx);
            }
            // Each sensor setting gets its own optional row. The two edge-detect entries and the
            // two threshold entries are separate keys, so ticking one of a pair leaves the other
            // out.
            if (config.properties.sensor_edge_detect_01!= null)
            {
                ProductionOutputField pofEdge01 = new ProductionOutputField();
                pofEdge01.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_SENSEOR_EDGE_DETECT_01);
                pofEdge01.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_SENSEOR_EDGE_DETECT_01;
                pofEdge01.BChecked = false;
                this.outputList.Add(pofEdge01);
            }
            if (config.properties.sensor_edge_detect_02!= null)
            {
                ProductionOutputField pofEdge02 = new ProductionOutputField();
                pofEdge02.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_SENSOR_EDGE_DETECT_02);
                pofEdge02.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_SENSOR_EDGE_DETECT_02;
                pofEdge02.BChecked = false;
                this.outputList.Add(pofEdge02);
            }
            if (config.properties.null_payload_frames!= null)
            {
                ProductionOutputField pofNullPayload = new ProductionOutputField();
                pofNullPayload.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_NULL_PAYLOAD_FRAME_NUMBER);
                pofNullPayload.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_NULL_PAYLOAD_FRAME_NUMBER;
                pofNullPayload.BChecked = false;
                this.outputList.Add(pofNullPayload);
            }
            if (config.properties.sensor_format!= null)
            {
                ProductionOutputField pofSensorFormat = new ProductionOutputField();
                pofSensorFormat.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_SENSOR_FORMAT);
                pofSensorFormat.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_SENSOR_FORMAT;
                pofSensorFormat.BChecked = false;
                this.outputList.Add(pofSensorFormat);
            }
            if (config.properties.number_used_sensor!= null)
            {
                ProductionOutputField pofSensorNum = new ProductionOutputField();
                pofSensorNum.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_NUM_USED_SENSOR);
                pofSensorNum.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_NUM_USED_SENSOR;
                pofSensorNum.BChecked = false;
                this.outputList.Add(pofSensorNum);
            }
            if (config.properties.simultaneous_sensor_config!= null)
            {
                ProductionOutputField pofSimConfig = new ProductionOutputField();
                pofSimConfig.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_SIMULTANEOUS_SENSOR_CFG);
                pofSimConfig.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_SIMULTANEOUS_SENSOR_CFG;
                pofSimConfig.BChecked = false;
                this.outputList.Add(pofSimConfig);
            }
            // sensor_measurement_period uses KEY_TAG_SENSOR_MEASUREMENT_PERIOD_MS; like every row
            // in this stretch it is exported only when ticked.
            if (config.properties.sensor_measurement_period!= null)
            {
                ProductionOutputField pofSenseMesure = new ProductionOutputField();
                pofSenseMesure.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_SENSOR_MEASUREMENT_PERIOD_MS);
                pofSenseMesure.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_SENSOR_MEASUREMENT_PERIOD_MS;
                pofSenseMesure.BChecked = false;
                this.outputList.Add(pofSenseMesure);
            }
            if (config.properties.sensor_threshold_01!= null)
            {
                ProductionOutputField pofSenseTh1 = new ProductionOutputField();
                pofSenseTh1.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_SENSOR_THRESHOLD_01);
                pofSenseTh1.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_SENSOR_THRESHOLD_01;
                pofSenseTh1.BChecked = false;
                this.outputList.Add(pofSenseTh1);
            }
            if (config.properties.sensor_threshold_02 != null)
            {
                ProductionOutputField pofSenseTh2 = new ProductionOutputField();
                pofSenseTh2.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_SENSOR_THRESHOLD_02);
                pofSenseTh2.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_SENSOR_THRESHOLD_02;
                pofSenseTh2.BChecked = false;
                this.outputList.Add(pofSenseTh2);
            }
            if (config.properties.sensor_datalog_enable!= null)
            {
                ProductionOutputField pofSenseLogEnable = new ProductionOutputField();
                pofSenseLogEnable.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_SENSOR_DATALOG_ENABLE);
                pofSenseLogEnable.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_SENSOR_DATALOG_ENABLE;
                pofSenseLogEnable.BChecked = false;
                this.outputList.Add(pofSenseLogEnable);
            }
            if (config.properties.sensor_datalog_period!= null)
            {
                ProductionOutputField pofSenseLogPeriod = new ProductionOutputField();
                pofSenseLogPeriod.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_SENSOR_DATALOG_PERIOD_MS);
                pofSenseLogPeriod.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_SENSOR_DATALOG_PERIOD_MS;
                pofSenseLogPeriod.BChecked = false;
                this.outputList.Add(pofSenseLogPeriod);
            }
            // qp_enable_acc, acc_latency and mag_latency are optional rows added in this order.
            if (config.properties.qp_enable_acc!= null)
            {
                ProductionOutputField pofQpAccEnable = new ProductionOutputField();
                pofQpAccEnable.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_QP_ENABLE_ACC);
                pofQpAccEnable.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_QP_ENABLE_ACC;
                pofQpAccEnable.BChecked = false;
                this.outputList.Add(pofQpAccEnable);
            }
            if (config.properties.acc_latency!= null)
            {
                ProductionOutputField pofAccLatency = new ProductionOutputField();
                pofAccLatency.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_ACC_LATENCY);
                pofAccLatency.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_ACC_LATENCY;
                pofAccLatency.BChecked = false;
                this.outputList.Add(pofAccLatency);
            }
            if (config.properties.mag_latency!= null)
            {
                ProductionOutputField pofMagLatency = new ProductionOutputField();
                pofMagLatency.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_MAG_LATENCY);
                pofMagLatency.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_MAG_LATENCY;
                pofMagLatency.BChecked = false;
                this.outputList.Add(pofMagLatency);
            }
            if (config.properties.pir_sensivity_level!= null)
            {
                ProductionOutputField pofPirSense = new ProductionOutputField();
                pofPirSense.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_PIR_SENSITIVITY_LEVEL);
                pofPirSense.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_PIR_SENSITIVITY_LEVEL;
                pofPirSense.BChecked = false;
                this.outputList.Add(pofPirSense);
            }
            if (config.properties.td_range_mode!= null)
            {
                ProductionOutputField pofTdRange = new ProductionOutputField();
                pofTdRange.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_TD_RANGE_MODE);
                pofTdRange.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_TD_RANGE_MODE;
                pofTdRange.BChecked = false;
                this.outputList.Add(pofTdRange);
            }
            // The dot_* settings (RSSI level, activation delay, disable delay and reset time) each
            // add their own optional row.
            if (config.properties.dot_rssi_level!= null)
            {
                ProductionOutputField pofDotRssi = new ProductionOutputField();
                pofDotRssi.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_DOT_RSSI_LEVEL);
                pofDotRssi.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_DOT_RSSI_LEVEL;
                pofDotRssi.BChecked = false;
                this.outputList.Add(pofDotRssi);
            }
            if (config.properties.dot_activation_delay!= null)
            {
                ProductionOutputField pofDotActivation = new ProductionOutputField();
                pofDotActivation.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_DOT_ACTIVATION_DELAY);
                pofDotActivation.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_DOT_ACTIVATION_DELAY;
                pofDotActivation.BChecked = false;
                this.outputList.Add(pofDotActivation);
            }
            if (config.properties.dot_disable_delay!= null)
            {
                ProductionOutputField pofDisable = new ProductionOutputField();
                pofDisable.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_DOT_DISABLE_DELAY);
                pofDisable.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_DOT_DISABLE_DELAY;
                pofDisable.BChecked = false;
                this.outputList.Add(pofDisable);
            }
            if (config.properties.dot_reset_time!= null)
            {
                ProductionOutputField pofRestTime = new ProductionOutputField();
                pofRestTime.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_DOT_RESET_TIME);
                pofRestTime.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_DOT_RESET_TIME;
                pofRestTime.BChecked = false;
                this.outputList.Add(pofRestTime);
            }
            // The LED alarm rows are the last configuration rows. updateOutputList appends any
            // state-machine rows after them.
            if (config.properties.led_alarm_blink_period!= null)
            {
                ProductionOutputField pofLedPeriod= new ProductionOutputField();
                pofLedPeriod.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_LED_ALARM_BLINK_PERIOD);
                pofLedPeriod.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_LED_ALARM_BLINK_PERIOD;
                pofLedPeriod.BChecked = false;
                this.outputList.Add(pofLedPeriod);
            }
            if (config.properties.led_alarm_timeout!= null)
            {
                ProductionOutputField pofLedTimeout = new ProductionOutputField();
                pofLedTimeout.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_LED_ALARM_TIMEOUT);
                pofLedTimeout.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_LED_ALARM_TIMEOUT;
                pofLedTimeout.BChecked = false;
                this.outputList.Add(pofLedTimeout);
            }
            if (config.properties.led_alarm_total_time!= null)
            {
                ProductionOutputField pofLedTotalTime = new ProductionOutputField();
                pofLedTotalTime.StrName = TagBleConstants.getLocalizedParameterName(JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_LED_ALARM_TOTAL_TIME);
                pofLedTotalTime.StrField = JalnotorTagClassLibrary.JalnotorTags.Elason.TagElasonConstants.KEY_TAG_LED_ALARM_TOTAL_TIME;
                pofLedTotalTime.BChecked = false;
                this.outputList.Add(pofLedTotalTime);
            }

        }



        #region LOCALIZATION


        /// <summary>
        /// Initialize internal components
        /// </summary>
        public void initializeInternalComponents()
        {
            // Bindings in the XAML that name no explicit source resolve against this control, so
            // its properties such as outputList are visible to them.
            this.DataContext = this;
            // += adds the handler every time this method runs. Because the method is public, a
            // second call would make a single click run BtnStartProduction_evClick twice.
            this.btnStartProduction.evClick += this.BtnStartProduction_evClick;
            // The initial theme is read from the user configuration singleton during construction;
            // later changes reach the page only through updateUserTheme.
            updateUserTheme(LanlaDor.Configuration.DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        /// <summary>
        /// Localize components
        /// </summary>
        public void localizeComponents()
        {
            // The button text comes from the Generic_Continue resource, so it follows the
            // application's resource localization.
            this.btnStartProduction.setButtonText(LanlaDor.Properties.Resources.Generic_Continue);
        }

        /// <summary>
        /// Update the user theme
        /// </summary>
        /// <param name="theme"></param>
        public void updateUserTheme(UserTheme theme)
        {
            // Only the main part of the user theme is passed on to the overload that styles this
            // page.
            this.updateUserTheme(theme.main);
        }

        /// <summary>
        /// Update the user theme
        /// </summary>
        /// <param name="theme"></param>
        public void updateUserTheme(SyvoMex.Model.Themes.UITheme uitheme)
        {
            // The label's foreground brush comes from text_main, and the button is given the same
            // UITheme to style itself.
            this.lblOutputInformations.Foreground = uitheme.text_main.getBrush();
            this.btnStartProduction.updateUserTheme(uitheme);
        }
        #endregion


        /// <summary>
        /// Continue-button handler, attached in initializeInternalComponents.
        /// </summary>
        private void BtnStartProduction_evClick(object sender)
        {
            // The checked keys are stored before the next step is requested, so anything that
            // reads getResult after the wizard moves on sees this selection. Each click assigns a
            // fresh list, so going back and continuing again replaces the earlier choice instead
            // of adding to it.
            this.production.Informations.OutputFileFields = this.getOutputInformations();
            // The next page is named by its type. The ?. call means that, with no subscriber, the
            // click only records the fields and stays on this page.
            this.evNextStep?.Invoke(this, typeof(UcWsProductionSerialInformations));
        }

		
	}
}
