/*
 * Holds two lists, ach and curr, which both start empty.
 */
using System.Collections.Generic;

public class achieveC
{
    public List<msg_ach> ach = new List<msg_ach>();

    public List<msg_curr> curr = new List<msg_curr>();
}
