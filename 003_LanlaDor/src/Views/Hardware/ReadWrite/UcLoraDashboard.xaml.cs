/*
 * Shows the LoRa devices heard over MQTT in a bound grid. The constructor that takes a hardware
 * name finds the matching LoraService and builds a broker host and a "#" topic from it. A command
 * worker then asks the device manager service to add that topic, and the matching removal is sent
 * when the control is unpinned. subscribeConnection registers with the LoraService and starts a
 * polling worker that reports each received MQTT object to the UI thread. There each object is
 * parsed and merged, by DevEUI, into a dictionary and the displayed collection. Command outcomes
 * come back as BaseError objects with code 0 or 1 and are shown as notifications.
 */
using DmCommonClassLibrary.Client;
using DmCommonClassLibrary.Model.Mqtt;
using BraviRen.Components.Basics;
using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Controller.Communication;
using LanlaDor.Controller.Communication.Lora;
using LanlaDor.Controller.Factory;
using LanlaDor.Error;
using LanlaDor.Model.JalnotorTag;
using LanlaDor.Properties;
using LanlaDor.Views.Dialog;
using LanlaDor.Views.Dialog.WizardSheet;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Log;
using SyvoMex.Model.Themes;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using JalnotorTagClassLibrary.JalnotorTags.Lora.Commands.Gateway.Result;

namespace LanlaDor.Views.Hardware.ReadWrite
{
	/// <summary>
	/// This user control represents an application screen
	/// </summary>
	public partial class UcLoraDashboard : UserControl, INotifyPropertyChanged, IUserControlBase, IUserTheme, IConnectable, IPinnableControl
	{

		#region API declarations
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Raises PropertyChanged for the calling member, whose name the compiler fills in through
		/// CallerMemberName.
		/// </summary>
		private void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] String propertyName = "")
		{
			if (PropertyChanged != null)
			{
				PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion

		#region Internal members
		/// <summary>
		/// Key used to look up the LoraService in DeviceController; it stays empty until a
		/// constructor or subscribeConnection sets it.
		/// </summary>
		private string m_strHardwareName = String.Empty;
		/// <summary>
		/// Id returned by asyncSubscribe; the same id must be passed to getLastResultAync when
		/// polling and to asyncUnsubscribe.
		/// </summary>
		private UInt32 m_uiLoraConnectId;
		/// <summary>
		/// Stored and returned by the pin methods; nothing else in this class reads it.
		/// </summary>
		private bool m_bPinnedState;
		/// <summary>
		/// Parent for the modal error dialog shown when subscribing fails; may be null.
		/// </summary>
		private Window m_owner;
		#endregion

		#region User interface members
		/// <summary>
		/// Polling worker; subscribeConnection replaces it, and its completion handler sets this
		/// field to null.
		/// </summary>
		private BackgroundWorker workerAsyncLoraUpdate = new BackgroundWorker();
		/// <summary>
		/// initializeInternalComponents replaces this initial instance; it carries the add-topic
		/// and remove-topic commands as its argument.
		/// </summary>
		private BackgroundWorker workerCommandProcess = new BackgroundWorker();
		/// <summary>
		/// Held by the polling loop around each fetch-and-report pass.
		/// </summary>
		private Mutex additionnalDevicesSynchro = new Mutex();
		/// <summary>
		/// DataContext of the dashboard grid; it is changed only in the progress handler, which
		/// runs on the UI thread.
		/// </summary>
		public ObservableCollection<LoraDisplayInformations> LoraObjectDisplayed = new ObservableCollection<LoraDisplayInformations>();

		private const string CMD_ADD_TOPIC = "CmdAddTopic";
		private const string CMD_REMOVE_TOPIC = "CmdRemoveTopic";
		/// <summary>
		/// Keeps its default values unless findTargetBroker finds a matching LoraService; every add
		/// or remove request sends it.
		/// </summary>
		private MqttTopic m_currentTopic = new MqttTopic();
		private MqttHostConfiguration m_targetHost = new MqttHostConfiguration();
		/// <summary>
		/// Merged state per device, keyed by DevEUI; new devices are stored here and in
		/// LoraObjectDisplayed as the same instance.
		/// </summary>
		private Dictionary<string, LoraDisplayInformations> m_internalTagsLora = new Dictionary<string, LoraDisplayInformations>();
		/// <summary>
		/// "#" is the MQTT multi-level wildcard, so the topic matches every topic on the broker.
		/// </summary>
		private const string TOPIC_LORA_MAIN = "#";
		/// <summary>
		/// MQTT QoS 0, at most once delivery.
		/// </summary>
		private const byte B_QOS_LORA_MAIN = 0;

		/// <summary>
		/// Codes placed in BaseError.IErrorCode for both outcomes; the completion handler turns
		/// I_ERROR into an error notification.
		/// </summary>
		private const int I_NO_ERROR = 0;
		private const int I_ERROR = 1;
		#endregion

		/// <summary>
		/// No broker lookup here, so the add-topic command started by initializeInternalComponents
		/// uses the default host and topic.
		/// </summary>
		public UcLoraDashboard(Window parent = null)
		{
			InitializeComponent();
			//initialize basic elements of the user control
			this.initializeInternalComponents();
			this.localizeComponents();

			m_owner = parent;
		}

		public UcLoraDashboard(string hardwareName, Window parent = null)
		{
			InitializeComponent();
			// The name and broker lookup must come before initializeInternalComponents, because it
			// starts the add-topic worker that reads m_targetHost and m_currentTopic.
			m_strHardwareName = hardwareName;
			findTargetBroker();
			//initialize basic elements of the user control
			this.initializeInternalComponents();
			this.localizeComponents();

			m_owner = parent;
		}

		/// <summary>
		/// Scans every external communication and skips null entries; if several LoraServices share
		/// the name, the last one wins. On an exception it logs, and the fields keep whatever they
		/// held before.
		/// </summary>
		private void findTargetBroker()
		{
			try
			{
				foreach (var host in DeviceController.getInstance().getExternalCommunications())
				{
					if (host != null)
					{
						if (host is LoraService && m_strHardwareName.Equals((host as LoraService).StrCommunicationName))
						{
							m_targetHost = new MqttHostConfiguration();
							m_targetHost.StrBrokerHost = (host as LoraService).StrHostName;
							m_targetHost.IProxyPort = (host as LoraService).ICommunicationPort;
							m_targetHost.StrProxyAddress = (host as LoraService).StrIpAdress;
							m_currentTopic = new MqttTopic();
							m_currentTopic.StrTopic = TOPIC_LORA_MAIN;
							m_currentTopic.StrBrokerAdress = (host as LoraService).StrHostName;
							m_currentTopic.BQos = B_QOS_LORA_MAIN;
							m_currentTopic.Role = EnuMqttTopicRole.Publisher;

							LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem(String.Format("Broker found for LORA dashboard : {0}", (host as LoraService).StrHostName), SyvoMex.Log.EnuLogLevel.LEVEL_INFORMATION, SyvoMex.Log.EnuLogOrigin.APPLICATION));
						}
					}
				}
			}
			catch (Exception ex)
			{
				LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem(String.Format("An exception occurs while trying to find broker : {0}", ex.Message), SyvoMex.Log.EnuLogLevel.Error, SyvoMex.Log.EnuLogOrigin.APPLICATION));
			}
		}

		#region IPinnableControl implementation
		public event PinApplicationEventHandler evUnpinApplication;
		public bool isComponentPinned()
		{
			return m_bPinnedState;
		}
		public void setComponentPinState(bool bPinState)
		{
			m_bPinnedState = bPinState;
		}

		/// <summary>
		/// Queues topic removal, then raises the unpin event with the network monitor key.
		/// RunWorkerAsync throws InvalidOperationException if the worker is still busy with an
		/// earlier command.
		/// </summary>
		private void WTitle_evUnpin(object sender)
		{
			workerCommandProcess.RunWorkerAsync(CMD_REMOVE_TOPIC);

			if (evUnpinApplication != null)
			{
				evUnpinApplication(this, String.Empty, ReadWriteFactory.STR_KEY_MONITOR_LORA_NETWORK, null);
			}
		}

		#endregion

		#region IUserControlBase implementation
		/// <summary>
		/// Binds the grid, hooks the title bar's unpin event, builds the command worker and at once
		/// starts the add-topic command. Any exception is logged and the rest of the setup is
		/// skipped.
		/// </summary>
		public void initializeInternalComponents()
		{
			try
			{
				//begin initialization
				gridDisplayDashboard.DataContext = LoraObjectDisplayed;

				wTitle.setPictogram(SegeoPictogram.CheckList);
				wTitle.evUnpin += WTitle_evUnpin;

				workerCommandProcess = new BackgroundWorker();
				workerCommandProcess.WorkerSupportsCancellation = true;
				workerCommandProcess.WorkerReportsProgress = true;
				workerCommandProcess.DoWork += WorkerCommandProcess_DoWork;
				workerCommandProcess.ProgressChanged += WorkerCommandProcess_ProgressChanged;
				workerCommandProcess.RunWorkerCompleted += WorkerCommandProcess_RunWorkerCompleted;
				workerCommandProcess.RunWorkerAsync(CMD_ADD_TOPIC);

				this.updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
			}
			catch (Exception ex)
			{
				LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem(String.Format("An exception occurs while trying to initialize internal components : {0}", ex.Message), SyvoMex.Log.EnuLogLevel.Error, SyvoMex.Log.EnuLogOrigin.APPLICATION));
			}
		}

		public void localizeComponents()
		{
			try
			{
				wTitle.setTitle(LanlaDor.Properties.Resources.UcLoraDashboard_wTitle);
				sectionDashboadWirepas.setSectionName(LanlaDor.Properties.Resources.UcLoraDashboard_sectionDashboadLora);
			}
			catch (Exception ex)
			{
				LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem(String.Format("An exception occurs while trying to initialize internal components : {0}", ex.Message), SyvoMex.Log.EnuLogLevel.Error, SyvoMex.Log.EnuLogOrigin.APPLICATION));
			}
		}
		#endregion
		#region IUserTheme implementation
		/// <summary>
		/// Only the component part of the user theme is applied.
		/// </summary>
		public void updateUserTheme(UserTheme theme)
		{
			this.updateUserTheme(theme.component);
		}

		/// <summary>
		/// Paints the background and passes the theme on to the title bar and the section header.
		/// </summary>
		public void updateUserTheme(UITheme uitheme)
		{
			this.gridBackground.Background = BraviRen.Tools.ColorAdapter.getBrush(uitheme.background);

			wTitle.updateUserTheme(uitheme);
			sectionDashboadWirepas.updateUserTheme(uitheme);
		}

		#endregion
		#region IConnectable Implementation
		/// <summary>
		/// Nothing starts if no communication has this name; the explicit cast throws
		/// InvalidCastException if the communication is not a LoraService. A failing asyncSubscribe
		/// is shown in a modal error dialog owned by m_owner.
		/// </summary>
		public void subscribeConnection(string hardwareName)
		{
			m_strHardwareName = hardwareName;
			LoraService loraCom = (LoraService)DeviceController.getInstance().getExternalCommunication(m_strHardwareName);

			if (loraCom != null)
			{
				try
				{
					m_uiLoraConnectId = loraCom.asyncSubscribe();

					workerAsyncLoraUpdate = new BackgroundWorker();
					workerAsyncLoraUpdate.WorkerSupportsCancellation = true;
					workerAsyncLoraUpdate.WorkerReportsProgress = true;
					workerAsyncLoraUpdate.DoWork += WorkerAsyncLoraUpdate_DoWork;
					workerAsyncLoraUpdate.ProgressChanged += WorkerAsyncLoraUpdate_ProgressChanged;
					workerAsyncLoraUpdate.RunWorkerCompleted += WorkerAsyncLoraUpdate_RunWorkerCompleted;
					workerAsyncLoraUpdate.RunWorkerAsync();

				}
				catch (Exception ex)
				{
					WizardFactory.getInstance().getErrorDisplay(new BaseError(ex), m_owner).ShowDialog();
				}
			}
		}

		/// <summary>
		/// Unsubscribes first, then requests cancellation. The loop notices the request only after
		/// its current 50 ms sleep, and its completion handler then detaches the worker.
		/// </summary>
		public void unsubscribeConnection()
		{
			LoraService loraCom = (LoraService)DeviceController.getInstance().getExternalCommunication(m_strHardwareName);

			if (loraCom != null)
			{
				loraCom.asyncUnsubscribe(m_uiLoraConnectId);
			}

			if (workerAsyncLoraUpdate != null && workerAsyncLoraUpdate.IsBusy == true)
			{
				workerAsyncLoraUpdate.CancelAsync();
			}
		}
		#endregion

		#region Background processes implementations

		/// <summary>
		/// Returns a BaseError in e.Result for both success and failure. The result stays null when
		/// the argument is not a known command, when the reply is neither type, or when an
		/// exception is logged, so no notification appears.
		/// </summary>
		private void WorkerCommandProcess_DoWork(object sender, DoWorkEventArgs e)
		{
			e.Result = null;

			try
			{
				if (e.Argument is string)
				{
					string strCommand = e.Argument as string;

					if (strCommand.Equals(CMD_ADD_TOPIC))
					{
						MqttConfigurationObject cfgObject = new MqttConfigurationObject();
						cfgObject.HostConfiguration = new MqttHostConfiguration(m_targetHost);
						cfgObject.EMqttFunction = EnuMqttFunction.TOPIC_ADD;
						// The broker host sent is the topic's broker address, so it overrides the
						// host value taken from m_targetHost.
						cfgObject.HostConfiguration.StrBrokerHost = m_currentTopic.StrBrokerAdress;
						cfgObject.HostConfiguration.MqttTopics.Add(m_currentTopic);

						DmClientRequest request = new DmClientRequest();
						request.EServiceFunction = DmCommonClassLibrary.Service.EnuServiceFunction.TARGET;
						request.EServiceApplication = DmCommonClassLibrary.Service.EnuServiceApplications.LORA_PROXY;
						request.StrConfigurationObject = cfgObject.serialize();

						// Blocking call; it runs on the worker thread so the UI stays responsive.
						Object reply = ConnectionController.getInstance().sendApplicationRequest(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE, request);

						if (reply is BaseError)
						{
							LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem("Cannot add topic to broker. Error : " + (reply as BaseError).StrDisplayErrorMessage, SyvoMex.Log.EnuLogLevel.LOG_LEVEL_WARN, SyvoMex.Log.EnuLogOrigin.APPLICATION));
							BaseError error = new BaseError();
							error.StrErrorMessage = LanlaDor.Properties.Resources.UcLoraDashboard_Cannot_add_topic;
							error.IErrorCode = UcLoraDashboard.I_ERROR;
							e.Result = error;
						}

						if (reply is DmServiceResponse)
						{
							BaseError error = new BaseError();
							error.StrErrorMessage = LanlaDor.Properties.Resources.UcLoraDashboard_Succes_add_topic;
							error.IErrorCode = UcLoraDashboard.I_NO_ERROR;
							e.Result = error;
						}
					}

					// Same request as the add command, except that the function is TOPIC_REMOVE.
					if (strCommand.Equals(CMD_REMOVE_TOPIC))
					{
						MqttConfigurationObject cfgObject = new MqttConfigurationObject();
						cfgObject.HostConfiguration = new MqttHostConfiguration(m_targetHost);
						cfgObject.EMqttFunction = EnuMqttFunction.TOPIC_REMOVE;
						cfgObject.HostConfiguration.StrBrokerHost = m_currentTopic.StrBrokerAdress;
						cfgObject.HostConfiguration.MqttTopics.Add(m_currentTopic);

						DmClientRequest request = new DmClientRequest();
						request.EServiceFunction = DmCommonClassLibrary.Service.EnuServiceFunction.TARGET;
						request.EServiceApplication = DmCommonClassLibrary.Service.EnuServiceApplications.LORA_PROXY;
						request.StrConfigurationObject = cfgObject.serialize();

						Object reply = ConnectionController.getInstance().sendApplicationRequest(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE, request);

						if (reply is BaseError)
						{
							LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem("Cannot remove topic to broker. Error : " + (reply as BaseError).StrDisplayErrorMessage, SyvoMex.Log.EnuLogLevel.LOG_LEVEL_WARN, SyvoMex.Log.EnuLogOrigin.APPLICATION));
							BaseError error = new BaseError();
							error.StrErrorMessage = LanlaDor.Properties.Resources.UcLoraDashboard_Cannot_remove_topic;
							error.IErrorCode = UcLoraDashboard.I_ERROR;
							e.Result = error;
						}

						if (reply is DmServiceResponse)
						{
							BaseError error = new BaseError();
							error.StrErrorMessage = LanlaDor.Properties.Resources.UcLoraDashboard_Succes_remove_topic;
							error.IErrorCode = UcLoraDashboard.I_NO_ERROR;
							e.Result = error;
						}
					}
				}
			}
			catch (Exception ex)
			{
				LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem(String.Format("An exception occurs while trying to run worker command : {0}", ex.Message), SyvoMex.Log.EnuLogLevel.Error, SyvoMex.Log.EnuLogOrigin.APPLICATION));
			}
		}
		private void WorkerCommandProcess_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
		}
		/// <summary>
		/// Maps I_ERROR to an Error notification and any other code, including I_NO_ERROR, to
		/// Information; a null or non-BaseError result shows nothing.
		/// </summary>
		private void WorkerCommandProcess_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Result != null)
			{
				if (e.Result is BaseError)
				{
					BaseError error = e.Result as BaseError;
					EnuNotificationLevel level = EnuNotificationLevel.Information;

					if (UcLoraDashboard.I_ERROR == error.IErrorCode)
					{
						level = EnuNotificationLevel.Error;
					}

					using (NotificationWindow notification = new NotificationWindow(level))
					{
						notification.setMessage(error.StrErrorMessage);
						notification.notifyUser();
					}
				}
			}
		}

		/// <summary>
		/// Repeats fetch, report, sleep and cancellation check until cancelled. An exception is
		/// logged and ends the loop, which completes the worker.
		/// </summary>
		private void WorkerAsyncLoraUpdate_DoWork(object sender, DoWorkEventArgs e)
		{
			BackgroundWorker worker = (BackgroundWorker)sender;
			try
			{
				do
				{
					// Looked up again on every pass, so a communication that is missing for now is
					// only skipped, not treated as fatal.
					LoraService loraCom = (LoraService)DeviceController.getInstance().getExternalCommunication(m_strHardwareName);

					if (loraCom != null)
					{
						if (additionnalDevicesSynchro.WaitOne() == true)
						{
							List<MqttReceivedObejct> fetchedMqttResults = loraCom.getLastResultAync(m_uiLoraConnectId);

							foreach (MqttReceivedObejct fetchedResult in fetchedMqttResults)
							{
								// ReportProgress moves each object to the progress handler on the
								// UI thread, so the collections are changed only there.
								worker.ReportProgress(I_NO_ERROR, fetchedResult);
							}

							additionnalDevicesSynchro.ReleaseMutex();
						}
					}


					// With this 50 ms pause the loop polls at most about 20 times a second.
					Thread.Sleep(50);

					if (worker.CancellationPending)
					{
						e.Cancel = true;
					}
				} while (!e.Cancel);
			}
			catch (Exception ex)
			{
				LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem("Exception occurs in LORA thread : " + ex.Message, SyvoMex.Log.EnuLogLevel.Error, SyvoMex.Log.EnuLogOrigin.APPLICATION));
			}
		}
		/// <summary>
		/// Drops objects with no topic or message, data that does not parse, and data without a
		/// DevEUI.
		/// </summary>
		private void WorkerAsyncLoraUpdate_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			try
			{
				if (e.UserState is MqttReceivedObejct)
				{
					MqttReceivedObejct mqttResult = e.UserState as MqttReceivedObejct;

					if (mqttResult != null && mqttResult.Topic != null && mqttResult.Message != null)
					{
						JalnotorBaseData hostEventMessage = LoraMqttAdvertisingResult.getBaseData(mqttResult.Topic, mqttResult.Message);

						if(hostEventMessage != null)
						{
							if(hostEventMessage.identification?.deveui != null)
							{
								LoraDisplayInformations toDisplay = new LoraDisplayInformations();
								toDisplay.update(hostEventMessage);

								// Example: the first message for DevEUI A adds one instance to
								// both the dictionary and the grid. A second message for A merges
								// into that instance, then the matching grid item is cloned from
								// it; that item is the same object.
								if (m_internalTagsLora.ContainsKey(toDisplay.TagLoraDEVEUI))
								{
									m_internalTagsLora[toDisplay.TagLoraDEVEUI].merge(toDisplay);

									foreach(LoraDisplayInformations infos in LoraObjectDisplayed)
									{
										if (toDisplay.TagLoraDEVEUI.Equals(infos.TagLoraDEVEUI))
										{
											infos.clone(m_internalTagsLora[toDisplay.TagLoraDEVEUI]);
											break;
										}
									}
								}
								else
								{
									m_internalTagsLora.Add(toDisplay.TagLoraDEVEUI, toDisplay);
									LoraObjectDisplayed.Add(toDisplay);
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem("Exception occurs in LORA progress changed : " + ex.Message, SyvoMex.Log.EnuLogLevel.Error, SyvoMex.Log.EnuLogOrigin.APPLICATION));
			}
		}
		/// <summary>
		/// Detaches all three handlers and clears the field only if it still refers to this worker,
		/// so a newer worker started by a later subscribeConnection stays referenced.
		/// </summary>
		private void WorkerAsyncLoraUpdate_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			BackgroundWorker worker = sender as BackgroundWorker;
			worker.DoWork -= WorkerAsyncLoraUpdate_DoWork;
			worker.ProgressChanged -= WorkerAsyncLoraUpdate_ProgressChanged;
			worker.RunWorkerCompleted -= WorkerAsyncLoraUpdate_RunWorkerCompleted;
			if (workerAsyncLoraUpdate == worker)
			{
				workerAsyncLoraUpdate = null;
			}
		}
		#endregion
	}
}
