/*
 * Serializable struct holding five public fields that are plain strings, a flag, numbers and a
 * string array, with no methods or validation.
 */
using System;

namespace Survival.MapEvents; 

[Serializable]
public struct EventJson {
    public string U;
    public bool S;
    public long T;
    public string[] R;
    public int D;
}
