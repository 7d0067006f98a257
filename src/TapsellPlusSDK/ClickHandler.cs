/*
 * Raises ONClick when a mouse press and its release both land on this object's collider.
 */
using System;
using UnityEngine;

namespace TapsellPlusSDK
{
    public class ClickHandler : MonoBehaviour
    {
        public event Action ONClick;

        private void OnMouseUpAsButton()
        {
            ONClick?.Invoke();
        }
    }
}
