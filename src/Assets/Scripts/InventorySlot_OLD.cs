/*
 * An empty MonoBehaviour with no fields or methods, adding no behaviour.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InventorySlot_OLD : MonoBehaviour
{
}
