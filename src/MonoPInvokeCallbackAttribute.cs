/*
 * Marker attribute that accepts a delegate type and stores nothing; only its presence on a method
 * matters.
 */
using System;

public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    public MonoPInvokeCallbackAttribute(Type type)
    {
    }
}
