/*
 * Creates a listener only when the referenced slot is null, and disposes a set listener before
 * resetting the slot to default.
 */
using System;
using UnityEngine;

namespace Helpers
{
    public static class Listener
    {
        public static void Create<T>(ref T listener) where T : new()
        {
            if (listener == null) listener = new T();
        }

        public static void Dispose<T>(ref T listener) where T : IDisposable
        {
            if (listener != null) listener.Dispose();
            listener = default(T);
        }
    }
}
