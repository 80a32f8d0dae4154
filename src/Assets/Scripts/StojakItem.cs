/*
 * An AdventureItem whose Awake also calls BuildEvents; both added hooks have empty bodies.
 */
using UnityEngine;

public class StojakItem : AdventureItem
{
    public StojakItem()
    {
    }

    public void BuildEvents()
    {
    }

    protected override void Awake()
    {
        base.Awake();
        BuildEvents();
    }

    private void OnWeatherChangeClipFinished()
    {
    }
}
