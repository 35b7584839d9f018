/*
 * Parses a PvP server endpoint and key from the PvpSever packet, splitting a host:port string into
 * the address and a numeric port.
 */
using System;
using UnityEngine;

public class RecvPvpServer
{
    public string m_Address { get; private set; }

    public int m_Port { get; private set; }

    public string m_Key { get; private set; }

    public void SetData(PvpSever info)
    {
        string[] addr_info = info.addr.Split(':');

        if (addr_info.Length > 0)
        {
            m_Address = addr_info[0];
            m_Port = Convert.ToInt32(addr_info[1]);
        }
        m_Key = info.key;
    }
}
