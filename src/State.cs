/*
 * Screen states, numbered from 0 in declaration order since no values are given.
 */
using UnityEngine;

public enum State
{
    Start,
    Chapters,
    Levels,
    Options,
    HelpScreen,
    AuthorsScreen,
    Gold,
}
