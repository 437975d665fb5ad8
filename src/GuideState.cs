/*
 * Pairs a grid cell with a text string.
 */
using UnityEngine;

public class GuideState
{
    public BlockIndex index;
    public string text;

    public GuideState(BlockIndex index, string text) {
        this.index = index;
        this.text = text;
    }
}
