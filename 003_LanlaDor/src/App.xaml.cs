/*
 * Startup picks a supported culture, then makes sure only one instance runs. The constructor first
 * calls manageLocalization, which checks the thread's culture name against three allowed cultures
 * and falls back to CULTURE_EN_GB. It applies the result to LocalizationManager.UICulture and to
 * the thread culture. It then creates a named mutex, and if that name is already held it shows a
 * dialog and shuts the application down.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;

using System.Globalization;
using LanlaDor.Localization;
using LanlaDor.Views.Dialog;
using System.Runtime.CompilerServices;

namespace LanlaDor
{
    public partial class App : Application
    {
        /// <summary>
        /// Kept in a field so the named mutex stays referenced while this instance runs.
        /// </summary>
        private Mutex _mutex;
        List<string> lAllowedCulture = new List<string>();

        public App()
        {
            try
            {
                manageLocalization();
                
                bool bMutex = false;
                // bMutex comes back false when another process already holds this name.
                _mutex = new Mutex(true, "{8F6F0AC4-B9A1-45fd-A8CF-72F04E6BDE8F}", out bMutex);
                GC.KeepAlive(_mutex);
				
				if (bMutex == false) 
				{
					InstanceAlreadyExist lInstance = new InstanceAlreadyExist();
					lInstance.ShowDialog();
					Current.Shutdown();
				}
            }
			catch(Exception ex)
			{
				MessageBox.Show("Exception occurs in your Device Manager Application : " + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
			}
        }

        private void manageLocalization()
        {
            try
            {
                lAllowedCulture.Add(ApplicationConstant.CULTURE_FR_FR);
                lAllowedCulture.Add(ApplicationConstant.CULTURE_EN_US);
                lAllowedCulture.Add(ApplicationConstant.CULTURE_EN_GB);

                string tmp_CurrentCulture = Thread.CurrentThread.CurrentCulture.Name;
                string tmp_IsoCultureSelected = ApplicationConstant.CULTURE_EN_GB;

                foreach (string tmp_culture in lAllowedCulture)
                {
                    // The names must match exactly, including case; a name not in the list keeps
                    // the CULTURE_EN_GB default.
                    if (tmp_CurrentCulture.Equals(tmp_culture) == true)
                    {
                        tmp_IsoCultureSelected = tmp_culture;
                        break;
                    }
                }

                LocalizationManager.UICulture = new CultureInfo(tmp_IsoCultureSelected);
                Thread.CurrentThread.CurrentCulture = new CultureInfo(tmp_IsoCultureSelected);
            }
            catch (Exception ex)
            {
                MessageBox.Show("A problem occurs while software is managing the current culture : " + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
