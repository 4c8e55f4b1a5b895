/*
 * Copies SortingOrder onto the Renderer when the object wakes, then removes itself.
 * ExecuteInEditMode makes this happen in the editor as well.
 */
using UnityEngine;

namespace Spriter2Unity.Runtime
{
    [ExecuteInEditMode]   
    public class SortingOrderUpdate : MonoBehaviour
    {
        public float SortingOrder;

        private Renderer cachedRenderer;

        // Use this for initialization
        void Awake()
        {
            cachedRenderer = GetComponent<Renderer>();

            if(cachedRenderer)
            {
                // The cast truncates, so 2.7 becomes sorting order 2.
                cachedRenderer.sortingOrder = (int)SortingOrder;
            }

            Destroy(this);
        }
    }
}
