/*
 * One saved stack: StackContainer keeps one entry per U and adds amounts into A.
 */
using System;

namespace Save.Models; 

[Serializable]
public struct StackJson {
    public string U;
    public int A;
}
