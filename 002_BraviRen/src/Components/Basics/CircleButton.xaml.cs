using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;

using System;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Runtime.CompilerServices;
using BraviRen.Tools;
using SyvoMex.Log;

namespace BraviRen.Components.Basics
{
    /// <summary>
    /// Logique d'interaction pour CircleButton.xaml
    /// </summary>
    public partial class CircleButton : UserControl,IUserTheme
    {

        #region attributes
        // evenement de type delegate pour réagir sur le click du bouton
        public event ClickHandler evCircleButtonClick;
        //identifiant unique
        private object m_oKey;



        #region themes

        private UITheme m_uiTheme = new UITheme();

        #endregion themes
        #endregion attributes

        public CircleButton()
        {
            this.InitializeComponent();

            this.initStyles();

        }

        #region methods

        /// <summary>
        /// fonction appelant l'evenement click qui va être interprété par le container
        /// </summary>
        protected void onClick()
        {
            // With no subscriber, a click on either target does nothing.
            if (evCircleButtonClick !=null)
            {
                evCircleButtonClick(this);            
            }

        }

        /// <summary>
        /// fonction permettant l'activation ou non de l'objet.
        /// </summary>
        /// <param name="bEnableState"></param>
        public void enable(bool bEnableState)
        {
            
            // Both the label and the button are disabled, and the button is dimmed to 0.2 so the
            // disabled state shows through the custom template, which has no disabled trigger.
            this.pictoBoutton.IsEnabled = bEnableState;
            this.btnPictogram.IsEnabled = bEnableState;
            if (bEnableState)
            {
                this.btnPictogram.Opacity = 1.0;
            }
            else
            {
                this.btnPictogram.Opacity = 0.2;
            }



        }

        /// <summary>
        /// fonction permettant d'appliquer un pictogramme au contrôle bouton
        /// </summary>
        /// <param name="_picto">pictogramme donné en entrée</param>
        public void setPictogram(SegeoPictogram _picto)
        {


            // cast du contenu du pictogramme au format utilisé dans le controle boutton.
            object oContent = _picto.StrValue;

            this.pictoBoutton.Content = oContent;
        }

        /// <summary>
        /// These flags record whether the mouse handlers are attached, so each handler is added at
        /// most once and only removed when it is present.
        /// </summary>
        private bool m_bMouseDown = false;
        private bool m_bMouseUp = false;
        /// <summary>
        /// fonction permet l'activation ou non de l'affichage du secondpicto
        /// </summary>
        /// <param name="bSecondPictoVisible"></param>
        public void setSecondPictoVisibility(bool bSecondPictoVisible)
        {

            if (bSecondPictoVisible)
            {
                this.secondPicto.Visibility = Visibility.Visible;
                // Guarded so that showing the second pictogram repeatedly does not stack handlers
                // and fire the click several times.
                if (m_bMouseDown == false)
                {
                    this.secondPicto.MouseDown += new MouseButtonEventHandler(secondPicto_MouseDown);
                    m_bMouseDown = true;
                }

            }
            else
            {
                this.secondPicto.Visibility = Visibility.Collapsed;

                if (m_bMouseDown)
                {
                    this.secondPicto.MouseDown -= new MouseButtonEventHandler(secondPicto_MouseDown);
                    m_bMouseDown = false;
                }

                // Hiding also drops a pending mouse up handler, so a press started before hiding
                // cannot raise a click afterwards.
                if (m_bMouseUp)
                {
                    this.secondPicto.MouseUp -= new MouseButtonEventHandler(secondPicto_MouseUp);
                    m_bMouseUp = false;
                }

            }
        }

        /// <summary>
        /// fonction permettant d'appliquer un pictogramme au contrôle bouton
        /// </summary>
        /// <param name="_picto">pictogramme donné en entrée</param>
        public void setSecondPictogram(SegeoPictogram _picto)
        {


            // cast du contenu du pictogramme au format utilisé dans le controle boutton.
            object oContent = _picto.StrValue;

            this.secondPicto.Content = oContent;
        }

        /// <summary>
        /// fonction permettant de mettre à jour le texte du titre de la bulle d'aide
        /// </summary>
        /// <param name="_strTitle"></param>
        public void setTooltipTitle(string _strTitle)
        {

            this.tbTitleFunctionToolTip.Text = _strTitle;
        }

        /// <summary>
        /// fonction permettant de mettre à jour le texte du corps de la bulle d'aide
        /// </summary>
        /// <param name="_strExplanation"></param>
        public void setTooltipExplanation(string _strExplanation)
        {

            this.tbExplainFunctionToolTip.Text = _strExplanation;
        }

        /// <summary>
        /// fonction mettant à jour la clé permettant d'identifier le contrôle lors de l'appel de l'evenement
        /// </summary>
        /// <param name="o"></param>
        public void setKey(object o)
        {

            this.m_oKey = o;

        }

        /// <summary>
        /// fonction retornant la clé sous format object
        /// </summary>
        /// <returns></returns>
        public object getKey()
        {

            return this.m_oKey;
            
        }

        /// <summary>
        /// fonction d'eventhandler interceptant le click sur le premier bouton
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPictogram_Click(object sender, RoutedEventArgs e)
        {
            this.onClick();
        }

        /// <summary>
        /// eventhandler interceptant le mouse down sur le pictogramme jouant le rôle du deuxième bouton
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void secondPicto_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The mouse up handler is attached only after a press on the second pictogram, so a
            // release that started elsewhere does not count as a click.
            if (m_bMouseUp == false)
            {
                this.secondPicto.MouseUp += new MouseButtonEventHandler(secondPicto_MouseUp);
                m_bMouseUp = true;
            }
        }

        private void secondPicto_MouseUp(object sender, MouseButtonEventArgs e)
        {

            // The mouse up handler detaches itself so each press gives one click; the next press
            // attaches it again.
            if (m_bMouseUp)
            {
                this.secondPicto.MouseUp -= new MouseButtonEventHandler(secondPicto_MouseUp);
                m_bMouseUp = false;
            }
            this.onClick();

        }




        /// <summary>
        /// on compare deux circle button pour savoir si les deux appartiennent à la même catégorie
        /// nous n'utilisons pas les éléments de key tag map car les éléments deviendraint trop nombreux et cela ne marcherait pas sur le long terme
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public bool Compare(object o)
        {

            if (o == null)
            {
                return false;
            }

            if ((o is CircleButton) == false)
            {
                return false;
            }

            CircleButton oOther = o as CircleButton;

            // Throws when either pictogram content or tooltip text is still null, for example
            // before setPictogram has been called on one of them.
            bool bResultContent = oOther.pictoBoutton.Content.Equals(this.pictoBoutton.Content);
            bool bResultTitle = oOther.tbTitleFunctionToolTip.Text.Equals(this.tbTitleFunctionToolTip.Text);
            bool bResultExplation = oOther.tbExplainFunctionToolTip.Text.Equals(this.tbExplainFunctionToolTip.Text);

            // Two buttons are the same category when the pictogram and both tooltip texts match;
            // the key and the second pictogram are not compared.
            return bResultContent & bResultTitle & bResultExplation;

        }

        public string getId()
        {

            // Builds the id from the same three values that Compare uses, for example a pictogram,
            // title Save and text Store data give "picto:Save:Store data".
            return string.Format("{0}:{1}:{2}", this.pictoBoutton.Content, this.tbTitleFunctionToolTip.Text, this.tbExplainFunctionToolTip.Text);
        }


        ///REMARQUE CODE PROVENANT DU STACKOVERFLOW https://stackoverflow.com/questions/9571501/how-to-clone-a-style-with-its-setters-in-wpf
        /// <summary>
        /// ffonction servant à mettre à jour le style à partir du thème utilisateur
        /// 
        /// </summary>
        public void updateUserTheme()
        {
            try
            {
                //preparation de l'envoi du nouveau style
                Style oStyle = new Style(typeof(System.Windows.Controls.Button), this.btnPictogram.Style);


                ///REMARQUE CODE PROVENANT DU STACKOVERFLOW https://stackoverflow.com/questions/9571501/how-to-clone-a-style-with-its-setters-in-wpf
                // mise à jour interne de la forme des vamp
                foreach (object oSetter in this.btnPictogram.Style.Setters)
                {
                    Setter oNewSetter = new Setter();

                    // A control template cannot be edited once in use, so a new one is rebuilt
                    // from the existing visual tree instead of changing it in place.
                    if ((oSetter as Setter).Value is ControlTemplate)
                    {

                        ControlTemplate oControlTemplateReference = new ControlTemplate(((oSetter as Setter).Value as ControlTemplate).TargetType);

                        FrameworkElementFactory oFactoryReference = new FrameworkElementFactory(((oSetter as Setter).Value as ControlTemplate).VisualTree.Type);

                        oControlTemplateReference.VisualTree = oFactoryReference;

                        // Only the direct children of the root are copied, and the ellipse and
                        // content presenter get their default size and alignment again; any deeper
                        // element or other setter on a child is lost.
                        for (FrameworkElementFactory x = ((oSetter as Setter).Value as ControlTemplate).VisualTree.FirstChild; x != null; x = x.NextSibling) {
                            
                            FrameworkElementFactory oSubFactory = null;

                            // Names with a tilde are not kept on the copy; other names such as
                            // InnerRing are kept so the theme block below and its triggers can
                            // find the ring by name.
                            if (x.Name.Contains("~") == false)
                            {
                                oSubFactory = new FrameworkElementFactory(x.Type, x.Name);
                            }

                            else
                            {
                                oSubFactory = new FrameworkElementFactory(x.Type);
                            }

                            if(x.Type.Equals(typeof(System.Windows.Shapes.Ellipse)))
                            {
                                oSubFactory.SetValue(FrameworkElement.WidthProperty, 40.0);
                                oSubFactory.SetValue(FrameworkElement.HeightProperty, 40.0);
                                oSubFactory.SetValue(System.Windows.Shapes.Ellipse.FillProperty, Brushes.White);
                                oSubFactory.SetValue(System.Windows.Shapes.Ellipse.StrokeProperty, new SolidColorBrush(Color.FromRgb(255, 255, 255)));
                                oSubFactory.SetValue(System.Windows.Shapes.Ellipse.StrokeThicknessProperty, 2.0);
                            }
                            else if(x.Type.Equals(typeof(System.Windows.Controls.ContentPresenter)))
                            {
                                oSubFactory.SetValue(System.Windows.Controls.ContentPresenter.HorizontalAlignmentProperty, System.Windows.HorizontalAlignment.Center);
                                oSubFactory.SetValue(System.Windows.Controls.ContentPresenter.VerticalAlignmentProperty, System.Windows.VerticalAlignment.Center); 
                            }

                            oFactoryReference.AppendChild(oSubFactory);



                        }

                        oNewSetter = new Setter(
                            (oSetter as Setter).Property,
                            oControlTemplateReference);
                    }
                    else
                    {
                        oNewSetter =new Setter
                        (
                            (oSetter as Setter).Property,
                            (oSetter as Setter).Value
                        );
                    }

                    // accomodation du thème

                    if (oNewSetter.Property.Equals(System.Windows.Controls.Control.TemplateProperty) && oNewSetter.Value is ControlTemplate && (oNewSetter.Value as ControlTemplate).VisualTree.Type.Equals(typeof(System.Windows.Controls.Grid)) && (oNewSetter.Value as ControlTemplate).VisualTree.FirstChild.Type.Equals(typeof(System.Windows.Shapes.Ellipse)) && (oNewSetter.Value as ControlTemplate).VisualTree.FirstChild.Name.Equals("InnerRing"))
                    {
                        // on accomode l'apparence du contrôle en fonction du thème utilisateur.
                        
                        (oNewSetter.Value as ControlTemplate).VisualTree.FirstChild.SetValue(System.Windows.Shapes.Ellipse.FillProperty, ColorAdapter.getBrush( this.m_uiTheme.background));
                        (oNewSetter.Value as ControlTemplate).VisualTree.FirstChild.SetValue(System.Windows.Shapes.Ellipse.StrokeProperty, ColorAdapter.getBrush(this.m_uiTheme.text_main));


                        // The new template starts with no triggers, so the hover and pressed
                        // effects are added again here, now using the theme hover colour.
                        Trigger oTriggerStrokeEllipse = new Trigger();
                        oTriggerStrokeEllipse.Property = System.Windows.Controls.Control.IsMouseOverProperty;
                        oTriggerStrokeEllipse.Value = true; 

                        Setter oSetterStrokeEllipse = new Setter(System.Windows.Shapes.Ellipse.StrokeProperty, ColorAdapter.getBrush(this.m_uiTheme.hover_effect));
                        oSetterStrokeEllipse.TargetName = (oNewSetter.Value as ControlTemplate).VisualTree.FirstChild.Name;
                        oTriggerStrokeEllipse.Setters.Add(oSetterStrokeEllipse);
                        (oNewSetter.Value as ControlTemplate).Triggers.Add(oTriggerStrokeEllipse);

                        Trigger oTriggerStrokeThicknessEllipse = new Trigger();
                        oTriggerStrokeThicknessEllipse.Property = System.Windows.Controls.Primitives.ButtonBase.IsPressedProperty;
                        oTriggerStrokeThicknessEllipse.Value = true; 

                        Setter oSetterStrokeThicknessEllipse = new Setter(System.Windows.Shapes.Ellipse.StrokeThicknessProperty, 4.0);
                        oSetterStrokeThicknessEllipse.TargetName = (oNewSetter.Value as ControlTemplate).VisualTree.FirstChild.Name;
                        oTriggerStrokeThicknessEllipse.Setters.Add(oSetterStrokeThicknessEllipse);
                        (oNewSetter.Value as ControlTemplate).Triggers.Add(oTriggerStrokeThicknessEllipse);

                    }

                    oStyle.Setters.Add(oNewSetter);
                }


                this.btnPictogram.Style =oStyle;


            }
            catch (Exception e)
            {
                // Failures are logged and the previous style stays in place; the pictogram colours
                // below are applied either way.
                LoggerHandler.getInstance().Logger.add(new LogItem(e));
            }



            this.pictoBoutton.Foreground = ColorAdapter.getBrush(this.m_uiTheme.text_main);
            this.secondPicto.Foreground = ColorAdapter.getBrush(this.m_uiTheme.text_main);


        }
        // fonction permettant d'initialiser le style et la couleur du bouton
        private void initStyles()
        {
            // Builds the default round look: a 40 by 40 ring named InnerRing with the content
            // centred, the starting point that updateUserTheme copies and recolours.
            Style oStyle = new Style(typeof(System.Windows.Controls.Button));
            //set default properties


            Style oMouseOverButton = new Style(typeof(System.Windows.Controls.Button));
            oStyle.Setters.Add(new Setter(System.Windows.Controls.Control.ForegroundProperty, Brushes.Black));
            oStyle.Setters.Add(new Setter(System.Windows.Controls.Control.FontWeightProperty, FontWeights.Bold));

            //Setting properties through template
            ControlTemplate oTemplate = new ControlTemplate(typeof(System.Windows.Controls.Button));

            // instance modèle contenant le contrôle
            FrameworkElementFactory oGridFactory = new FrameworkElementFactory(typeof(Grid));

            // The name InnerRing is needed: updateUserTheme only recolours a template whose first
            // ellipse has this name, and the triggers target it.
            FrameworkElementFactory oOuterRingFactory = new FrameworkElementFactory(typeof(Ellipse), "InnerRing");
            oOuterRingFactory.SetValue(FrameworkElement.WidthProperty, 40.0);
            oOuterRingFactory.SetValue(FrameworkElement.HeightProperty, 40.0);
            oOuterRingFactory.SetValue(System.Windows.Shapes.Ellipse.FillProperty, Brushes.White);
            oOuterRingFactory.SetValue(System.Windows.Shapes.Ellipse.StrokeProperty, new SolidColorBrush(Color.FromRgb(255, 255, 255)));
            oOuterRingFactory.SetValue(System.Windows.Shapes.Ellipse.StrokeThicknessProperty, 2.0);

            oGridFactory.AppendChild(oOuterRingFactory);

            FrameworkElementFactory contentFactory = new FrameworkElementFactory(typeof(System.Windows.Controls.ContentPresenter));
            contentFactory.SetValue(System.Windows.Controls.ContentPresenter.HorizontalAlignmentProperty, System.Windows.HorizontalAlignment.Center);
            contentFactory.SetValue(System.Windows.Controls.ContentPresenter.VerticalAlignmentProperty, System.Windows.VerticalAlignment.Center);

            oGridFactory.AppendChild(contentFactory);

            //Insert the panel into the ControlTemplate.
            oTemplate.VisualTree = oGridFactory;

            Trigger oTriggerStrokeEllipse = new Trigger();
            oTriggerStrokeEllipse.Property = System.Windows.Controls.Control.IsMouseOverProperty;
            oTriggerStrokeEllipse.Value = true;

            Setter oSetterStrokeEllipse = new Setter(System.Windows.Shapes.Ellipse.StrokeProperty, System.Windows.Media.Brushes.LightBlue);
            oSetterStrokeEllipse.TargetName = oOuterRingFactory.Name;
            oTriggerStrokeEllipse.Setters.Add(oSetterStrokeEllipse);
            oTemplate.Triggers.Add(oTriggerStrokeEllipse);

            Trigger oTriggerStrokeThicknessEllipse = new Trigger();
            oTriggerStrokeThicknessEllipse.Property = System.Windows.Controls.Primitives.ButtonBase.IsPressedProperty;
            oTriggerStrokeThicknessEllipse.Value = true;

            Setter oSetterStrokeThicknessEllipse = new Setter(System.Windows.Shapes.Ellipse.StrokeThicknessProperty, 4.0);
            oSetterStrokeThicknessEllipse.TargetName = oOuterRingFactory.Name;
            oTriggerStrokeThicknessEllipse.Setters.Add(oSetterStrokeThicknessEllipse);
            oTemplate.Triggers.Add(oTriggerStrokeThicknessEllipse);

            //Add the completed template to the Setter for the TemplateProperty
            oStyle.Setters.Add(new Setter(System.Windows.Controls.Control.TemplateProperty, oTemplate));

            this.btnPictogram.Style = oStyle;
        }

        
        public void updateUserTheme(UserTheme theme)
        {
            this.updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            // The theme is copied so later changes to the caller's object do not alter this button
            // until updateUserTheme is called again.
            this.m_uiTheme = new UITheme(uitheme);

            this.updateUserTheme();
            
        }

        #endregion methods
   
    }
}
