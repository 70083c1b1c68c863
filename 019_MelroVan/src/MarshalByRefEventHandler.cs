/*
 * Generic event handler delegate whose argument must derive from MarshalByRefObject.
 */
using System;

namespace MelroVan
{
    public delegate void MarshalByRefEventHandler<T>(object sender, T e) where T : MarshalByRefObject;
}
