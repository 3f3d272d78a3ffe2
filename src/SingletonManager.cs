using System.Reflection;
using UnityEngine;

/// <summary>
/// Sends a call by name to the scene's behaviours.
/// </summary>
public class SingletonManager : SingletonMonoBehaviour<SingletonManager>
{
    /// <summary>
    /// Calls the method named methodName on each active behaviour of the scene that has one, as
    /// SendMessage does; where none has it, nothing happens.
    /// </summary>
    public void InvokeMethod(string methodName, params object[] args)
    {
        foreach (MonoBehaviour behaviour in FindObjectsOfType<MonoBehaviour>())
        {
            MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(behaviour, args);
            }
        }
    }
}
