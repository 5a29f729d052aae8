/*
 * Holds a static login flag, which starts as false, and a static login event for other code.
 */
using UnityEngine;
using System;
using Galaxy.Api;

public class EpicAuthHandler : MonoBehaviour
{
    public static bool IsLoggedIn = false;

    public static event Action OnLoggedIn;
}
