/*
 * Holds one connection's settings: the communication type given at construction plus serial-line
 * values kept as plain properties. The numeric port is not read back from a stored number but
 * parsed from the port name text each time, so RS_PortComm and RS_iPortComm stay in step through
 * that string.
 */
using System;

namespace LanlaDor.Model.Communication
{
  public class CommunicationConfig
  {
    private EnumCommAvailable m_CommType;

    private string m_RS_PortComm ="";
    private uint m_RS_iPortComm;
    private uint m_RS_Speed;
    private bool m_RS_DtrControl;
    private bool m_RS_RtsControl;
    private uint m_RS_Parity;
    private uint m_RS_StopBit;

    public CommunicationConfig(EnumCommAvailable type)
    {
      m_CommType = type;
    }

    public EnumCommAvailable CommType
    {
      get { return m_CommType; }
      set { m_CommType = value; }
    }

    public String RS_PortComm
    {
      get { return m_RS_PortComm; }
      set { m_RS_PortComm = value; }
    }

    public UInt32 RS_Speed
    {
      get { return m_RS_Speed; }
      set { m_RS_Speed = value; }
    }

    public Boolean RS_DtrControl
    {
      get { return m_RS_DtrControl; }
      set { m_RS_DtrControl = value; }
    }

    public Boolean RS_RtsControl
    {
      get { return m_RS_RtsControl; }
      set { m_RS_RtsControl = value; }
    }

    public UInt32 RS_Parity
    {
      get { return m_RS_Parity; }
      set { m_RS_Parity = value; }
    }

    public UInt32 RS_StopBit
    {
      get { return m_RS_StopBit; }
      set { m_RS_StopBit = value; }
    }

    public UInt32 RS_iPortComm
    {
      get { return parsePortComm(m_RS_PortComm); }
      set { updateCOM(value); }
    }

    /// <summary>
    /// Parses the text between the first and any next 'M': "COM 3" splits into "CO" and " 3", which
    /// TryParse reads as 3. A name with no 'M', or with nothing numeric after it, gives 0.
    /// </summary>
    private UInt32 parsePortComm(String strValue)
    {
      UInt32 value = 0;

      String[] strSplit = strValue.Split('M');
      if (strSplit.Length > 1)
      {
        UInt32.TryParse(strSplit[1], out value);
      }

      return value;
    }

    /// <summary>
    /// Writes the name with a space, as "COM 5", which parsePortComm reads back as 5.
    /// </summary>
    private void updateCOM(UInt32 iPort)
    {
      m_RS_iPortComm = iPort;
      m_RS_PortComm = "COM " + iPort;
    }
  }

  
}
