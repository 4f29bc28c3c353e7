/*
 * Holds a dictionary of named Stack collections, empty at construction.
 */
using System.Collections;
using System.Collections.Generic;

public class NavigationManager
{
    public Dictionary<string, Stack> navigationStacks = new Dictionary<string, Stack>();
}
