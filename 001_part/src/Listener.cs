/*
 * Lazily creates a listener held by reference, and disposes one and resets the reference to its
 * default value.
 */
using UnityEngine;
using System;

public static class Listener
{
	public static void Create<T>(ref T listener) where T : new()
	{
		if (listener == null)
			listener = new T();
	}

	public static void Dispose<T>(ref T listener) where T : IDisposable
	{
		if (listener != null)
			listener.Dispose();

		listener = default(T);
	}
}
