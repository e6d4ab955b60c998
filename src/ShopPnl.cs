/*
 * Shop panel with no behaviour beyond what BasePanel provides.
 */
using UnityEngine;

public class ShopPnl : BasePanel
{

}
