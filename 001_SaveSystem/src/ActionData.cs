/*
 * Serializable wrapper for a LineData list, which stays null until assigned.
 */
using System;
using System.Collections.Generic;

[Serializable]
public struct ActionData
{
    public List<LineData> lines;
}
