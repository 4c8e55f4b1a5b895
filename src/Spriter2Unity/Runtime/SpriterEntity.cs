/*
 * Assigns SpriteMaterial to every SpriteRenderer under this object, inactive ones included,
 * whenever ApplyMaterial is called.
 */
using UnityEngine;

namespace Spriter2Unity.Runtime
{
    public class SpriterEntity : MonoBehaviour
    {
        public Material SpriteMaterial;

        public void ApplyMaterial()
        {
            var sprites = gameObject.GetComponentsInChildren<SpriteRenderer>(true);

            foreach (var sprite in sprites)
            {
                sprite.material = SpriteMaterial;
            }
        }
    }
}
