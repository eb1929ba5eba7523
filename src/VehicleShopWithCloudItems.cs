/*
 * A shop that adds nothing to ShopWithItems and behaves exactly like it.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;
using UniRx.Toolkit;
using UnityEngine.Serialization;
using UnityEngine.EventSystems;

public class VehicleShopWithCloudItems : ShopWithItems
{
}
