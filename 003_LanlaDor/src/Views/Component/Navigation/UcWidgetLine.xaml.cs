/*
 * Builds one row of a navigation view: a translated section title, pin, up and down buttons, and a
 * panel of hardware tiles, each carrying a play button and a heart button. The constructor that
 * takes an EnuGuiAllowedFunction sets the section, title and key before localizing, because the
 * tooltip texts embed the title. addWidget tags both tile buttons with a (function, hardware name)
 * tuple. Their click handlers validate the sender and tag through checkSenderType, then either
 * raise evQuickstartRequired or call DeviceController.addToFavorites. updateUserTheme recolors
 * existing children and stores the theme in m_uitheme, which addWidget applies to tiles created
 * later.
 */
using BraviRen.Components.Basics;
using BraviRen.Dialog;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Controller.Mapping;
using LanlaDor.Model;
using LanlaDor.Properties;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Log;
using SyvoMex.Model.Themes;
using System;
using System.Drawing;
using System.Windows.Controls;

namespace LanlaDor.Views.Component.Navigation
{
    public partial class UcWidgetLine : UserControl, IUserControlBase, IUserTheme
    {
        #region Properties


        /// <summary>
        /// Starts true and is set to false only by the pin button handler or by the public setter.
        /// </summary>
        private bool m_bIsComponentPinned = true;
        /// <summary>
        /// Left at Unknwon by the parameterless constructor, so StrTargetSection and every tuple
        /// built in addWidget then carry that value.
        /// </summary>
        private EnuGuiAllowedFunction m_strTargetFunction = EnuGuiAllowedFunction.Unknwon;
        /// <summary>
        /// Overwritten by each addWidget call, so after several tiles it holds the name of the last
        /// one added.
        /// </summary>
        private string m_strHardwareName = "";

        public bool BIsComponentPinned { get => m_bIsComponentPinned; set => m_bIsComponentPinned = value; }
        public string StrTargetSection { get => m_strTargetFunction.Value; }
        public string StrHardwareName { get => m_strHardwareName; }

        #endregion

        
        #region Events

        /// <summary>
        /// The bool argument is false for the up button and true for the down button; the row does
        /// not reorder itself.
        /// </summary>
        public event MoveWidgetLineHandler evMoveWidget;
        public event UnpinWidgetLineHandler evUnpinWidget;
        public event QuickStartRequiredHandler evQuickstartRequired;

        #endregion

        #region Members

        /// <summary>
        /// Set by loadDefaultImage and only handed to tiles created after that call; existing tiles
        /// keep what they had.
        /// </summary>
        private Bitmap m_bmpDefaultImage;
        private string m_strMenuKey = string.Empty;
        /// <summary>
        /// Starts as a default UITheme and is replaced on every updateUserTheme call, so tiles
        /// added later match the current theme.
        /// </summary>
        private UITheme m_uitheme = new UITheme();

        #endregion

        #region constructors 

        /// <summary>
        /// Constructor by default
        /// </summary>
        public UcWidgetLine()
        {
            InitializeComponent();
            // This overload never calls setTitle, so localizeComponents formats the tooltips with
            // whatever content the label has from InitializeComponent.
            initializeInternalComponents();
            localizeComponents();
        }

        /// <summary>
        /// Compares with Equals against six known functions; any other value, Unknwon included,
        /// yields Generic_Unknown.
        /// </summary>
        private string getTranslatedVDisplayValue(EnuGuiAllowedFunction e)
        {
            if (e.Equals(EnuGuiAllowedFunction.Applications))
            {
                return LanlaDor.Properties.Resources.MenuLeft_Button_ConnectedApp;
            }
            else if (e.Equals(EnuGuiAllowedFunction.Production))
            {
                return LanlaDor.Properties.Resources.MenuLeft_Button_Production;
            }
            else if (e.Equals(EnuGuiAllowedFunction.Programmers))
            {
                return LanlaDor.Properties.Resources.MenuLeft_Button_Programmers;
            }
            else if (e.Equals(EnuGuiAllowedFunction.Readers))
            {
                return LanlaDor.Properties.Resources.MenuLeft_Button_Readers;
            }
            else if (e.Equals(EnuGuiAllowedFunction.Tags))
            {
                return LanlaDor.Properties.Resources.MenuLeft_Button_Tags;
            }
            else if (e.Equals(EnuGuiAllowedFunction.Tools))
            {
                return LanlaDor.Properties.Resources.MenuLeft_Button_Tools;
            }

            return LanlaDor.Properties.Resources.Generic_Unknown;
        }

        public UcWidgetLine(EnuGuiAllowedFunction e)
        {
            InitializeComponent();
            initializeInternalComponents();
            m_strTargetFunction = e;
            // The title must be in the label before localizeComponents runs, since the pin, up and
            // down explanations are formatted with lblWidgetTitle.Content.
            setTitle(getTranslatedVDisplayValue(e));
            // The menu key is the same string that StrTargetSection returns.
            setKey(e.Value);
            localizeComponents();
        }

        #endregion

        /// <summary>
        /// Each call adds another subscription to the three click events, so the handlers run once
        /// per call made.
        /// </summary>
        public void initializeInternalComponents()
        {
            this.btnPin.setPictogram(SegeoPictogram.Unpin);
            this.btnUp.setPictogram(SegeoPictogram.ChevronUp);
            this.btnDown.setPictogram(SegeoPictogram.ChevronDown);

            btnPin.evCircleButtonClick += BtnPin_evCircleButtonClick;
            btnDown.evCircleButtonClick += BtnDown_evCircleButtonClick;
            btnUp.evCircleButtonClick += BtnUp_evCircleButtonClick;

            // Also stores the configured theme in m_uitheme before any tile exists.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            this.btnPin.setTooltipTitle(LanlaDor.Properties.Resources.UcWidgetLine_btnPin_title);
            this.btnUp.setTooltipTitle(LanlaDor.Properties.Resources.UcWidgetLine_btnMoveUp_title);
            this.btnDown.setTooltipTitle(LanlaDor.Properties.Resources.UcWidgetLine_btnMoveDown_title);
            // The label content fills the {0} placeholder of each explanation resource.
            string strExplanationPin = string.Format(LanlaDor.Properties.Resources.UcWidgetLine_btnPin_explanation, lblWidgetTitle.Content);
            string strExplanationUp = string.Format(LanlaDor.Properties.Resources.UcWidgetLine_btnMoveUp_explanation, lblWidgetTitle.Content);
            string strExplanationDown = string.Format(LanlaDor.Properties.Resources.UcWidgetLine_btnMoveDown_explanation, lblWidgetTitle.Content);

            this.btnPin.setTooltipExplanation(strExplanationPin);
            this.btnUp.setTooltipExplanation(strExplanationUp);
            this.btnDown.setTooltipExplanation(strExplanationDown);
        }

        public void setTitle(string _strTitle)
        {
            lblWidgetTitle.Content = _strTitle;
        }

        public void setKey(string _strTitle)
        {
            m_strMenuKey = _strTitle;
        }

        public string getKey()
        {
            return this.m_strMenuKey;
        }

        /// <summary>
        /// Returns false and leaves any previously loaded bitmap untouched when the file is absent.
        /// A file that exists but is not a readable image makes the Bitmap constructor throw
        /// instead.
        /// </summary>
        public bool loadDefaultImage(string filepath)
        {
            if (!System.IO.File.Exists(filepath))
            {
                return false;
            }

            m_bmpDefaultImage = new Bitmap(filepath);
            return true;
        }

        public void addWidget(SegeoPictogram _ePicto, string _strName, string _strAlias = "")
        {
            m_strHardwareName = _strName;
            UcWidgetHardware ucWidgetHardware = new UcWidgetHardware();
            ucWidgetHardware.setPictogram(_ePicto);
            ucWidgetHardware.setTileName(_strName);
            // A null or empty alias is skipped, so the tile keeps whatever setTileName shows.
            if (!string.IsNullOrEmpty(_strAlias))
            {
                ucWidgetHardware.setAlias(_strAlias);
            }

            if (m_bmpDefaultImage != null)
            {
                ucWidgetHardware.loadDefaultImage(m_bmpDefaultImage);
            }

            // Width and height are fixed to the same constant, giving square tiles.
            ucWidgetHardware.Width = UcWidgetHardware.DEFAULT_COMPONENT_SIZE;
            ucWidgetHardware.Height = UcWidgetHardware.DEFAULT_COMPONENT_SIZE;
            ucWidgetHardware.updateUserTheme(m_uitheme);

            //--Quick Start
            Tuple<EnuGuiAllowedFunction, string> params_QuickStart = new Tuple<EnuGuiAllowedFunction, string>(m_strTargetFunction, m_strHardwareName);

            // The title quotes the row label, while the explanation quotes the hardware name.
            string strTitle = string.Format(LanlaDor.Properties.Resources.UcWidgetLine_ucQuickStart, lblWidgetTitle.Content);
            string strExplanation = string.Format(LanlaDor.Properties.Resources.UcWidgetLine_ucQuickStart_explanation, _strName);
            var quickstart = new CircleButton();
            quickstart.setPictogram(SegeoPictogram.Play);
            quickstart.evCircleButtonClick += UcQuickStart_evCircleButtonClick;
            quickstart.setTooltipTitle(strTitle);
            quickstart.setTooltipExplanation(strExplanation);
            quickstart.Tag = params_QuickStart;
            quickstart.updateUserTheme(m_uitheme);
            ucWidgetHardware.addCircularButtonFunciton(quickstart);

            //--Add To Favorites --//
            var addToFavorites = new CircleButton();
            addToFavorites.setPictogram(SegeoPictogram.Heart);
            addToFavorites.setTooltipTitle(LanlaDor.Properties.Resources.UcWidgetLine_ucAddToFavorites);
            addToFavorites.setTooltipExplanation(LanlaDor.Properties.Resources.UcWidgetLine_ucAddToFavorites_explanation);
            addToFavorites.evCircleButtonClick += UcAddToFavorites_evCircleButtonClick;
            addToFavorites.Tag = params_QuickStart;
            addToFavorites.updateUserTheme(m_uitheme);
            ucWidgetHardware.addCircularButtonFunciton(addToFavorites);


            // Each tile is appended after the ones already present, so call order decides display
            // order.
            stackedWidgets.Children.Add(ucWidgetHardware);
        }

        #region Click management

        private void BtnUp_evCircleButtonClick(object sender)
        {
            evMoveWidget?.Invoke(this, false);
        }

        private void BtnDown_evCircleButtonClick(object sender)
        {
            evMoveWidget?.Invoke(this, true);
        }

        private void BtnPin_evCircleButtonClick(object sender)
        {
            // The flag is cleared before the event fires, so a handler reading BIsComponentPinned
            // already sees false.
            this.m_bIsComponentPinned = false;
            evUnpinWidget?.Invoke(this);
        }

        private void UcAddToFavorites_evCircleButtonClick(object sender)
        {
            // Continues only when the sender is a CircleButton whose Tag is the expected tuple;
            // otherwise checkSenderType has already logged it and nothing else happens.
            if (checkSenderType(sender))
            {
                //adding to the favorites, sender should be coming from the button linked
                var castedSender = sender as CircleButton;
                var widgetInfos = castedSender.Tag as Tuple<EnuGuiAllowedFunction, string>;
                FavoriteMapItem tmp = new FavoriteMapItem();
                tmp.StrObjectName = widgetInfos.Item2;
                tmp.EnuFunction = widgetInfos.Item1;

                //if not added -> display popup
                if (!DeviceController.getInstance().addToFavorites(tmp))
                {
                    // The using block disposes the popup once notifyUser returns.
                    using (NotificationPopup popup = new NotificationPopup(EnuPopupNotificationLevel.Information))
                    {
                        popup.setMessage(LanlaDor.Properties.Resources.NotificationWindow_alreadyInFavorites);
                        popup.notifyUser();
                    }
                }
                else
                {
                    using (NotificationPopup popup = new NotificationPopup(EnuPopupNotificationLevel.Information))
                    {
                        popup.setMessage(LanlaDor.Properties.Resources.NotificationWindow_addToFavorites);
                        popup.notifyUser();
                    }
                }
            }
        }

        private void UcQuickStart_evCircleButtonClick(object sender)
        {
            if (checkSenderType(sender))
            {
                var castedSender = sender as CircleButton;
                var widgetInfos = castedSender.Tag as Tuple<EnuGuiAllowedFunction, string>;
                // The function and hardware name come from the button's Tag, not from the row
                // fields, so each tile reports its own name even though m_strHardwareName holds
                // only the last one.
                this.evQuickstartRequired?.Invoke(widgetInfos.Item1, widgetInfos.Item2);

            }
        }

        /// <summary>
        /// Shared by both the quick start and favorites handlers, although the log text names only
        /// quick start. Each failed check logs at Critical level and returns false.
        /// </summary>
        private bool checkSenderType(object sender)
        {
            if (!(sender is CircleButton))
            {
                LoggerHandler.getInstance().Logger.add(new LogItem("[UcQuickStart_evCircleButtonClick]\tQuick strat function launched by component with type which is not : CircleButton", EnuLogLevel.Critical, EnuLogOrigin.GUI));
                return false;
            }

            //check tag
            if (!((sender as CircleButton).Tag is Tuple<EnuGuiAllowedFunction, string>))
            {
                LoggerHandler.getInstance().Logger.add(new LogItem("[UcQuickStart_evCircleButtonClick]\tQuick strat function launched by component with wrong type which is not : Tuple<EnuGuiAllowedFunction, String>", EnuLogLevel.Critical, EnuLogOrigin.GUI));
                return false;
            }

            return true;
        }

        #endregion

        #region IUserTheme implementation

        public void updateUserTheme(SyvoMex.Model.Themes.UserTheme theme)
        {
            // Only the main part of the user theme is applied to this row.
            this.updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            this.lblWidgetTitle.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            this.btnDown.updateUserTheme(uitheme);
            this.btnPin.updateUserTheme(uitheme);
            this.btnUp.updateUserTheme(uitheme);

            // Children that do not implement IUserTheme are left unchanged.
            foreach (System.Windows.UIElement element in this.stackedWidgets.Children) 
            {
                if (element is IUserTheme)
                {
                    (element as IUserTheme).updateUserTheme(uitheme);
                }
            }
            // Stored after the children are updated so that later addWidget calls apply the same
            // theme.
            m_uitheme = new UITheme(uitheme);
        }

        #endregion
    }
}
