using UnityEngine;

/// <summary>
/// Called with the finished request when an HTTP request (HttpRpc, Net.HttpSend) completes.
/// </summary>
public delegate void WWWCallback(WWW www);
