/*
 * Holds the settings of one production step in plain mutable properties: a key, a labelled list of
 * next keys, two object lists and an unsigned timeout. Each property reads and writes its own
 * backing field with no checks.
 */
#region using


#endregion
using System;
using System.Collections.Generic;

namespace LanlaDor.Views.Production.StatesConfiguration
{
    public class ProdConfigurationObject
    {
        #region Ctors


        #endregion

        #region class properties

        public string StrKey { get => m_strKey; set => m_strKey = value; }
        public Tuple<string, List<string>> LKeyNext { get => m_lKeyNext; set => m_lKeyNext = value; }
        public List<object> OConfigurationObject { get => m_oConfigurationObject; set => m_oConfigurationObject = value; }
        public List<object> OExpanders { get => m_oExpanders; set => m_oExpanders = value; }
        public ulong ITimeout { get => m_iTimeout; set => m_iTimeout = value; }
        #endregion

        #region class variables
        string m_strKey=string.Empty;
        /// <summary>
        /// Unlike the two lists below, this starts null, so LKeyNext returns null until something
        /// assigns it.
        /// </summary>
        Tuple<string, List<string>> m_lKeyNext;
        List<object> m_oConfigurationObject= new List<object>();
        List<object> m_oExpanders = new List<object>();
        ulong m_iTimeout;

        #endregion

    }
}
