/*
 * Initializes four characteristics at start, then after the load callback refreshes their views at
 * once and on every later enable.
 */
using UnityEngine;
using UniRx;
using SystemExt;
using System;
using UniRx.Triggers;
using UnityEngine.Events;
using UnityEngine.UI;

public class CharacteristicsShop : MonoBehaviour
{
    public Characteristic damageCh;
    public Characteristic structureCh;
    public Characteristic accelerationCh;
    public Characteristic mobilityCh;
    public UnityEvent onNomoney;
    void Start()
    {
        damageCh.Initialize();
        structureCh.Initialize();
        accelerationCh.Initialize();
        mobilityCh.Initialize();
        GBNHZinit.AddOnLoadListener((_) =>
        {
            // StartWith triggers an immediate refresh without waiting for an enable; AddTo
            // disposes the subscription when this object is destroyed.
            this.OnEnableAsObservable().StartWith(Unit.Default).Subscribe(__ =>
            {
                damageCh.RefreshView();
                structureCh.RefreshView();
                accelerationCh.RefreshView();
                mobilityCh.RefreshView();
            }).AddTo(this);
        });
    }
}
