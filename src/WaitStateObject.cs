/*
 * A plain data holder pairing a name with a ready flag; ReadyState starts as false.
 */
using UnityEngine;

public class WaitStateObject
{
    public bool ReadyState = false;
    public string Name = null;
}
