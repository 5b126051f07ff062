/*
 * Builds and shows a fixed catalogue of components in a WPF tree, and tells listeners which
 * placeable entry the user picked. On construction the tree is filled with every category and the
 * stored user theme is applied. feedTreeView can later rebuild the tree for one category or for
 * all of them. Each category root comes from its own builder, and only the Production builder adds
 * children: groups whose leaves pair a state type with the control type that displays it.
 * Selection changes flow through treeComponentsAvailable_SelectedItemChanged, which raises
 * evSelectTreeItemChanged only for entries that carry a display type.
 */
using LanlaDor.Configuration;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using LanlaDor.Controller.StateMachine.BluePuck;
using LanlaDor.Controller.StateMachine.Common;
using LanlaDor.Controller.StateMachine.Elason;
using LanlaDor.Controller.StateMachine.Quuppa;
using LanlaDor.Controller.StateMachine.Wirepas;
using LanlaDor.Controller.StateMachineUpdate;
using LanlaDor.Controller.StateMachineUpdate.Common;
using LanlaDor.Views.Production.StatesController;

namespace LanlaDor.Views.Designer
{
    /// <summary>
    /// Logique d'interaction pour UcComponentTree.xaml
    /// </summary>
    public partial class UcComponentTree : UserControl, IUserControlBase, IUserTheme
    {
        #region EVENTS
        /// <summary>
        /// Public Event for Tree Item selection
        /// </summary>
        public event SelectedTreeDisplayItemChangedEventHandler evSelectTreeItemChanged;

        #endregion

        #region ENUM


        /// <summary>
        /// Chooses which category roots feedTreeView builds. All, the zero value, builds every
        /// root, and any other member builds just the matching one. The order of the members has no
        /// effect on the order of the roots in the tree.
        /// </summary>
        public enum TreeComponentDisplay
        {
            All = 0,
            Production,
            Programmers,
            Readers,
            Tags,
            Applications,
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Order matters here: InitializeComponent must run first so that treeComponentsAvailable
        /// exists before initializeInternalComponents fills it.
        /// </summary>
        public UcComponentTree()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        #endregion

        #region Inherited Methods
        public void initializeInternalComponents()
        {
            // Shows every category on first load; callers can narrow the tree later through
            // feedTreeView.
            feedTreeView(TreeComponentDisplay.All);
            // Reads the theme from the configuration singleton, so that configuration must be
            // available when the control is constructed.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        /// <summary>
        /// Has an empty body: the titles stay the fixed English strings set in the builders below.
        /// </summary>
        public void localizeComponents() { }

        /// <summary>
        /// Only the main part of the user theme is passed on. The UITheme overload it forwards to
        /// has an empty body, so applying a theme changes nothing visible.
        /// </summary>
        public void updateUserTheme(UserTheme theme) { updateUserTheme(theme.main); }

        public void updateUserTheme(UITheme uitheme)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Rebuilds the tree from scratch, and clearTreeView runs first, so calling this twice
        /// leaves one set of roots, not two. Roots are appended in a fixed order: Programmers,
        /// Readers, Tags, Applications, then Production, whatever the enum's order. For example,
        /// All yields five roots with Production last, while Tags yields only the Tags root. New
        /// TreeDisplayItem instances are built on every call, so references kept from an earlier
        /// call no longer point into the tree.
        /// </summary>
        public void feedTreeView(TreeComponentDisplay eDisplay)
        {
            clearTreeView();

            TreeDisplayItem oTreeItemToAdd = new()
            {
                Title ="Components"
            };

            // Each block runs when eDisplay is All or is its own member, so any single member adds
            // exactly one root.
            if (eDisplay.Equals(TreeComponentDisplay.All) || eDisplay.Equals(TreeComponentDisplay.Programmers))
            {
                // Each builder returns a fresh root, which is added straight to Items;
                // clearTreeView relies on the tree being filled this way rather than through a
                // bound source.
                oTreeItemToAdd = getProgrammers();
                treeComponentsAvailable.Items.Add(oTreeItemToAdd);
            }

            if (eDisplay.Equals(TreeComponentDisplay.All) || eDisplay.Equals(TreeComponentDisplay.Readers))
            {
                oTreeItemToAdd = getReaders();
                treeComponentsAvailable.Items.Add(oTreeItemToAdd);
            }
            if (eDisplay.Equals(TreeComponentDisplay.All) || eDisplay.Equals(TreeComponentDisplay.Tags))
            {
                oTreeItemToAdd = getTags();
                treeComponentsAvailable.Items.Add(oTreeItemToAdd);
            }
            if (eDisplay.Equals(TreeComponentDisplay.All) || eDisplay.Equals(TreeComponentDisplay.Applications))
            {
                oTreeItemToAdd = getApplications();
                treeComponentsAvailable.Items.Add(oTreeItemToAdd);
            }
            if (eDisplay.Equals(TreeComponentDisplay.All) || eDisplay.Equals(TreeComponentDisplay.Production))
            {
                oTreeItemToAdd = getProduction();
                treeComponentsAvailable.Items.Add(oTreeItemToAdd);
            }

        }


        /// <summary>
        /// Returns a childless root that has only a Title. With no DisplayType, selecting it raises
        /// no event. getReaders, getTags and getApplications below follow the same pattern.
        /// </summary>
        private TreeDisplayItem getProgrammers()
        {
            TreeDisplayItem oTreeItemLevel1;

            oTreeItemLevel1 = new TreeDisplayItem()
            {
                Title = "Programmers"
            };

            return oTreeItemLevel1;

        }
        private TreeDisplayItem getReaders()
        {
            TreeDisplayItem oTreeItemLevel1;

            //Create Readers
            oTreeItemLevel1 = new TreeDisplayItem()
            {
                Title = "Readers"
            };

            return oTreeItemLevel1;

        }
        private TreeDisplayItem getTags()
        {
            TreeDisplayItem oTreeItemLevel1;

            oTreeItemLevel1 = new TreeDisplayItem()
            {
                Title="Tags"
            };

            return oTreeItemLevel1;

        }
        private TreeDisplayItem getApplications()
        {
            TreeDisplayItem oTreeItemLevel1;

            oTreeItemLevel1 = new TreeDisplayItem()
            {
                Title="Applications"
            };

            return oTreeItemLevel1;

        }
        /// <summary>
        /// Builds the only root that has children: six groups (Bluetooth, Common, Wirepas, Quuppa,
        /// Elason, Container), each holding leaves for state-machine steps. A leaf sets Type to the
        /// step's class and DisplayType to the control that shows it, and most leaves also set
        /// KeyObject to that control's name. The groups set only a Title, so the selection handler
        /// ignores a selected group.
        /// </summary>
        private TreeDisplayItem getProduction()
        {
            TreeDisplayItem oTreeItemLevel1 = new()
            {
                Title="Production"
            };
            // This group is labelled Bluetooth but holds the BluePuck steps; the Title is the text
            // the user sees.
            TreeDisplayItem oTreeItemLevel2Bluepuck = new()
            {
                Title="Bluetooth"
            };

            //Create Bluepuck
            oTreeItemLevel2Bluepuck.Items.Add(new TreeDisplayItem()
            {
                Title="SmiBluePuckConfigurationNfc",
                KeyObject = "UcProdStateNfcConfiguration",
                Type=typeof(SmiBluePuckConfigurationNfc),
                DisplayType=typeof(UcProdStateNfcConfiguration)
            });
            oTreeItemLevel2Bluepuck.Items.Add(new TreeDisplayItem()
            {
                Title="SmiBluePuckRecordBlutooth",
                KeyObject = "UcProdStateBleRecords",
                Type=typeof(SmiBluePuckRecordBlutooth),
                DisplayType=typeof(UcProdStateBleRecords)
            });
            // Disable and enable steps share UcProdStateNfcTagEnable as both display control and
            // KeyObject, so one control type serves both. The same pairing recurs in the Wirepas,
            // Quuppa and Elason groups.
            oTreeItemLevel2Bluepuck.Items.Add(new TreeDisplayItem()
            {
                Title="SmiBluePuckTagDisableNfc",
                KeyObject = "UcProdStateNfcTagEnable",
                Type=typeof(SmiBluePuckTagDisableNfc),
                DisplayType=typeof(UcProdStateNfcTagEnable)
            });
            oTreeItemLevel2Bluepuck.Items.Add(new TreeDisplayItem()
            {
                Title="SmiBluePuckTagEnableNfc",
                KeyObject = "UcProdStateNfcTagEnable",
                Type=typeof(SmiBluePuckTagEnableNfc),
                DisplayType=typeof(UcProdStateNfcTagEnable)
            });
            oTreeItemLevel2Bluepuck.Items.Add(new TreeDisplayItem()
            {
                Title="SmiBluePuckSendCommand",
                KeyObject = "UcProdStateSendCommand",
                Type=typeof(SmiBluePuckSendCommand),
                DisplayType=typeof(UcProdStateSendCommand)
            });
            oTreeItemLevel1.Items.Add(oTreeItemLevel2Bluepuck);

            TreeDisplayItem oTreeItemLevel2Common = new()
            {
                Title="Common"
            };
            oTreeItemLevel2Common.Items.Add(new TreeDisplayItem()
            {
                Title="SmiDisplayUserAction",
                KeyObject = "UcProdUserAction",
                Type=typeof(SmiDisplayUserAction),
                DisplayType=typeof(UcProdUserAction)
            });
            oTreeItemLevel2Common.Items.Add(new TreeDisplayItem()
            {
                Title="SmiDisplayuserMessage",
                KeyObject = "UcProdDisplayUserMessage",
                Type=typeof(SmiDisplayuserMessage),
                DisplayType=typeof(UcProdDisplayUserMessage)
            });
            oTreeItemLevel2Common.Items.Add(new TreeDisplayItem()
            {
                Title="SmiSynchronisation",
                KeyObject = "UcProdStateSynchronisation",
                Type=typeof(SmiSynchronisation),
                DisplayType=typeof(UcProdStateSynchronisation)
            });
            // This leaf and the SmiLockTag leaf below set no KeyObject, unlike the other Common
            // leaves. They still have a DisplayType, so selecting either one does raise the event.
            oTreeItemLevel2Common.Items.Add(new TreeDisplayItem()
            {
                Title="SmiDataBaseRecord",
                Type=typeof(SmiDataBaseRecord),
                DisplayType=typeof(UcProdStateNfcTagEnable)
            });
            oTreeItemLevel2Common.Items.Add(new TreeDisplayItem()
            {
                Title="SmiLockTag",
                Type=typeof(SmiLockTag),
                DisplayType=typeof(UcProdStateLockTag)
            });
            oTreeItemLevel2Common.Items.Add(new TreeDisplayItem()
            {
                Title="SmiReadNfcRaw",
                KeyObject = "UcProdStateNfcReadRaw",
                Type=typeof(SmiReadNfcRaw),
                DisplayType=typeof(UcProdStateNfcReadRaw)
            });
            oTreeItemLevel1.Items.Add(oTreeItemLevel2Common);

            TreeDisplayItem oTreeItemLevel2Wirepas = new()
            {
                Title="Wirepas"
            };
            // The Wirepas group has four leaves. It reuses the NFC configuration and tag enable
            // controls and adds its own record control.
            oTreeItemLevel2Wirepas.Items.Add(new TreeDisplayItem()
            {
                Title="SmiWirepasConfigureNfc",
                KeyObject = "UcProdStateNfcConfiguration",
                Type=typeof(SmiWirepasConfigureNfc),
                DisplayType=typeof(UcProdStateNfcConfiguration)
            });
            oTreeItemLevel2Wirepas.Items.Add(new TreeDisplayItem()
            {
                Title="SmiWirepasTagDisable",
                KeyObject = "UcProdStateNfcTagEnable",
                Type=typeof(SmiWirepasTagDisable),
                DisplayType=typeof(UcProdStateNfcTagEnable)
            });
            oTreeItemLevel2Wirepas.Items.Add(new TreeDisplayItem()
            {
                Title="SmiWirepasTagEnable",
                KeyObject = "UcProdStateNfcTagEnable",
                Type=typeof(SmiWirepasTagEnable),
                DisplayType=typeof(UcProdStateNfcTagEnable)
            });
            oTreeItemLevel2Wirepas.Items.Add(new TreeDisplayItem()
            {
                Title="SmiWirepasRecord",
                KeyObject = "UcProdWirepasRecord",
                Type=typeof(SmiWirepasRecord),
                DisplayType=typeof(UcProdWirepasRecord)
            });
            oTreeItemLevel1.Items.Add(oTreeItemLevel2Wirepas);

            TreeDisplayItem oTreeItemLevel2Quuppa = new()
            {
                Title="Quuppa"
            };
            // The Quuppa group has two configuration leaves that share UcProdStateNfcConfiguration
            // and one HTTP read leaf. Its disable-over-HTTP leaf still uses the NFC tag enable
            // control.
            oTreeItemLevel2Quuppa.Items.Add(new TreeDisplayItem()
            {
                Title="SmiQuuppaConfigurationNfc",
                KeyObject = "UcProdStateNfcConfiguration",
                Type=typeof(SmiQuuppaConfigurationNfc),
                DisplayType=typeof(UcProdStateNfcConfiguration)
            });
            oTreeItemLevel2Quuppa.Items.Add(new TreeDisplayItem()
            {
                Title="SmiQuuppaWriteConfigurationNfc",
                KeyObject = "UcProdStateNfcConfiguration",
                Type=typeof(SmiQuuppaWriteConfigurationNfc),
                DisplayType=typeof(UcProdStateNfcConfiguration)
            });
            oTreeItemLevel2Quuppa.Items.Add(new TreeDisplayItem()
            {
                Title="SmiQuuppaTagEnable",
                KeyObject = "UcProdStateNfcTagEnable",
                Type=typeof(SmiQuuppaTagEnableNfc),
                DisplayType=typeof(UcProdStateNfcTagEnable)
            });
            oTreeItemLevel2Quuppa.Items.Add(new TreeDisplayItem()
            {
                Title="SmiQuuppaReadHttp",
                KeyObject = "UcProdStateHttpRead",
                Type=typeof(SmiQuuppaReadHttp),
                DisplayType=typeof(UcProdStateHttpRead)
            });
            oTreeItemLevel2Quuppa.Items.Add(new TreeDisplayItem()
            {
                Title="SmiQuuppaTagDisableHttp",
                KeyObject = "UcProdStateNfcTagEnable",
                Type=typeof(SmiQuuppaTagDisableHttp),
                DisplayType=typeof(UcProdStateNfcTagEnable)
            });
            oTreeItemLevel2Quuppa.Items.Add(new TreeDisplayItem()
            {
                Title="SmiQuuppaTagDisableNfc",
                KeyObject = "UcProdStateNfcTagEnable",
                Type=typeof(SmiQuuppaTagDisableNfc),
                DisplayType=typeof(UcProdStateNfcTagEnable)
            });

            oTreeItemLevel1.Items.Add(oTreeItemLevel2Quuppa);

            TreeDisplayItem oTreeItemLevel2Elason = new()
            {
                Title="Elason"
            };
            // The Elason group is the largest, with eight leaves. Five of them use
            // UcProdStateNfcTagEnable, while the custom frame and random MAC record steps have
            // controls of their own.
            oTreeItemLevel2Elason.Items.Add(new TreeDisplayItem()
            {
                Title="SmiElasonConfigurationNfc",
                KeyObject = "UcProdStateNfcConfiguration",
                Type=typeof(SmiElasonConfigurationNfc),
                DisplayType=typeof(UcProdStateNfcConfiguration)
            });
            oTreeItemLevel2Elason.Items.Add(new TreeDisplayItem()
            {
                Title="SmiElasonCustomFrameRecord",
                KeyObject = "UcProdStateFrameCustomRecord",
                Type=typeof(SmiElasonCustomFrameRecord),
                DisplayType=typeof(UcProdStateFrameCustomRecord)
            });
            oTreeItemLevel2Elason.Items.Add(new TreeDisplayItem()
            {
                Title="SmiElasonTagEnableNfc",
                KeyObject = "UcProdStateNfcTagEnable",
                Type=typeof(SmiElasonTagEnableNfc),
                DisplayType=typeof(UcProdStateNfcTagEnable)
            });
            oTreeItemLevel2Elason.Items.Add(new TreeDisplayItem()
            {
                Title="SmiElasonTagDisableNfc",
                KeyObject = "UcProdStateNfcTagEnable",
                Type=typeof(SmiElasonTagDisableNfc),
                DisplayType=typeof(UcProdStateNfcTagEnable)
            });
            oTreeItemLevel2Elason.Items.Add(new TreeDisplayItem()
            {
                Title="SmiElasonTagWriteCustomizationNfc",
                KeyObject = "UcProdStateNfcTagEnable",
                Type=typeof(SmiElasonTagWriteCustomizationNfc),
                DisplayType=typeof(UcProdStateNfcTagEnable)
            });
            oTreeItemLevel2Elason.Items.Add(new TreeDisplayItem()
            {
                Title="SmiElasonTagEnableShortPeriod",
                KeyObject = "UcProdStateNfcTagEnable",
                Type=typeof(SmiElasonTagEnableShortPeriod),
                DisplayType=typeof(UcProdStateNfcTagEnable)
            });
            oTreeItemLevel2Elason.Items.Add(new TreeDisplayItem()
            {
                Title="SmiElasonTagResetPeriods",
                KeyObject = "UcProdStateNfcTagEnable",
                Type=typeof(SmiElasonTagResetPeriods),
                DisplayType=typeof(UcProdStateNfcTagEnable)
            });
            oTreeItemLevel2Elason.Items.Add(new TreeDisplayItem()
            {
                Title="SmiElasonRandomMacRecord",
                KeyObject = "UcProdStateRandomMacRecord",
                Type=typeof(SmiElasonRandomMacRecord),
                DisplayType=typeof(UcProdStateRandomMacRecord)
            });
            oTreeItemLevel1.Items.Add(oTreeItemLevel2Elason);

            TreeDisplayItem oTreeItemLevel2Container = new()
            {
                Title="Container"
            };
            // The container leaf sets only Title and Type. With no DisplayType it appears in the
            // tree, but selecting it never raises evSelectTreeItemChanged.
            oTreeItemLevel2Container.Items.Add(new TreeDisplayItem()
            {
                Title="StateMachineContainer",
                Type= typeof(StateMachineContainer)
            });
            oTreeItemLevel1.Items.Add(oTreeItemLevel2Container);

            // Returned to feedTreeView, which adds it as the last root.
            return oTreeItemLevel1;

        }
        /// <summary>
        /// Removes every root and, with them, all their children. It is public so callers can empty
        /// the tree without rebuilding it.
        /// </summary>
        public void clearTreeView()
        {
            treeComponentsAvailable.Items.Clear();
        }
        #endregion

        #region Events
        /// <summary>
        /// Wired to the tree's SelectedItemChanged and filters with two tests in order. First, the
        /// new value must be a TreeDisplayItem; the is-test also rejects null. Second, that item
        /// must have a DisplayType. Only leaves pass both tests, and only those that set a
        /// DisplayType.
        /// </summary>
        private void treeComponentsAvailable_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if(e.NewValue is TreeDisplayItem && null != ((TreeDisplayItem)e.NewValue).DisplayType)
            {
                // The null-conditional call skips raising the event when no handler is subscribed.
                // Only the new item is passed on; the old value in e is dropped.
                evSelectTreeItemChanged?.Invoke(this, e.NewValue as TreeDisplayItem);
            }
        }
        #endregion
    }
}
