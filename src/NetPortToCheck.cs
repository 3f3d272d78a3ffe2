/*
 * At startup, logs whether port 55555 has an active TCP listener on this machine.
 */
using UnityEngine;
using System.Net; // 确保包含这个命名空间
using System.Net.NetworkInformation;

public class NetPortToCheck : MonoBehaviour
{
    void Start()
    {
        if (IsPortInUse(55555))
        {
            Debug.Log($"端口{55555}已占用");
            return;
        }

        Debug.Log($"端口{55555}没有占用");
    }

    /// <summary>
    /// Checks only the port of each active TCP listener, on any local address; UDP sockets and
    /// outgoing connections are not examined.
    /// </summary>
    public bool IsPortInUse(int port)
    {
        IPGlobalProperties ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();
        IPEndPoint[] ipEndPoints = ipGlobalProperties.GetActiveTcpListeners();
        foreach (IPEndPoint endPoint in ipEndPoints)
        {
            if (endPoint.Port == port)
                return true;
        }

        return false;
    }
}
