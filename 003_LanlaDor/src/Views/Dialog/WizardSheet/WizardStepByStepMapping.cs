using LanlaDor.Configuration;
using LanlaDor.Controller.Mapping;
using LanlaDor.Model;
using LanlaDor.Model.Production;
using System;

namespace LanlaDor.Views.Dialog.WizardSheet
{
	/// <summary>
	/// Holds the target function and the object it maps, which the checkers below test against.
	/// </summary>
	public class WizardStepByStepMapping
	{
        #region "Attributes"
        /// <summary>
        /// Starts as Unknwon, so every isFunction method returns false until a target is set.
        /// </summary>
        private EnuGuiAllowedFunction m_enuTargetFunction = EnuGuiAllowedFunction.Unknwon;

        private object? m_mappingObject;
        private Object? m_additionnalConfigurationInput;
        #endregion

        #region "Constructors"
        public WizardStepByStepMapping() { }


        #endregion

        #region "Accessors"
        public EnuGuiAllowedFunction EnuTargetFunction
        {
            get { return m_enuTargetFunction; }
            set { m_enuTargetFunction = value; }
        }
        public object? MappingObject
        {
            get { return m_mappingObject; }
            set { m_mappingObject = value; }

        }
        public Object? AdditionnalConfigurationInput
        {
            get { return m_additionnalConfigurationInput; }
            set { m_additionnalConfigurationInput = value; }
        }

        #endregion

        #region Checker

        /// <summary>
        /// Verify if the target function is the programmer.
        /// </summary>
        public Boolean isFunctionProgrammer()
        {
            // Each isFunction method tests one enum value, so at most one of them is true at a
            // time.
            return m_enuTargetFunction.Equals(EnuGuiAllowedFunction.Programmers);
        }
        /// <summary>
        /// Verify if the target function is the reader.
        /// </summary>
        public Boolean isFunctionReader()
        {
            return m_enuTargetFunction.Equals(EnuGuiAllowedFunction.Readers);
        }

        /// <summary>
        /// Verify if the target function is the tags.
        /// </summary>
        public Boolean isFunctionTag()
        {
            return m_enuTargetFunction.Equals(EnuGuiAllowedFunction.Tags);
        }

        /// <summary>
        /// Verify if the target function is the application.
        /// </summary>
        public Boolean isFunctionapplication()
        {
            return m_enuTargetFunction.Equals(EnuGuiAllowedFunction.Applications);
        }

        /// <summary>
        /// Verify if the target function is the production.
        /// </summary>
        public Boolean isFunctionProduction()
        {
            return m_enuTargetFunction.Equals(EnuGuiAllowedFunction.Production);
        }

        /// <summary>
        /// Verify if the current mapping object is a core map item.
        /// </summary>
        public Boolean isCoreMapItem()
        {
            // Type tests on the mapping object; all of them return false when it is null.
            return m_mappingObject is CoreMapItem;
        }

        /// <summary>
        /// Verify if the current mapping object is an application map item.
        /// </summary>
        public Boolean isApplicationMapItem()
        {
            return m_mappingObject is ApplicationMapItem;
        }

        /// <summary>
        /// Verify if the current mapping object is a favorite map item.
        /// </summary>
        public Boolean isFavoriteMapItem()
        {
            return m_mappingObject is FavoriteMapItem;
        }

        /// <summary>
        /// Verify if the current mapping object is a mass production item.
        /// </summary>
        public Boolean isMassProductionItem()
        {
            // Tests the runtime type with "is", so a subclass of MassProduction also matches, and
            // more than one of these checks can be true for the same object.
            return m_mappingObject is MassProduction;
        }

        /// <summary>
        /// Verify if the current mapping object is a mass production configuration.
        /// </summary>
        public Boolean isConfigurationProductionItem()
        {
            return m_mappingObject is ConfigurationProduction;
        }

        /// <summary>
        /// Verify if the current mapping object is a quick log view production.
        /// </summary>
        public Boolean isQuickLogViewProductionItem()
        {
            return m_mappingObject is QuickLogProduction;
        }

        /// <summary>
        /// Verify if the current mapping object is a view merge production.
        /// </summary>
        public Boolean isMergeFileViewProductionItem()
        {
            return m_mappingObject is MergeFileProduction;
        }

        /// <summary>
        /// Verify if the current mapping object is a statistics view production.
        /// </summary>
        public Boolean isStatisticsViewProductionItem()
        {
            return m_mappingObject is StatisticsProduction;
        }
        #endregion

    }
}
