using UnityEngine;

/// <summary>
/// When the dolphin enters, it switches on the target's circle collider and sprite, letting a
/// hidden object appear.
/// </summary>
public class Trigger : MonoBehaviour
{
    public GameObject targetObject;  // The GameObject to enable when trigger is activated

    void Start()
    {
        // Forced to trigger at start, so a solid collider set in the editor still fires
        // OnTriggerEnter2D.
        GetComponent<Collider2D>().isTrigger = true;  // Ensure trigger collider is set
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Check if the collider belongs to the Dolphin
        if (other.CompareTag("Dolphin"))  // Ensure the Dolphin object has the "Dolphin" tag
        {
            // Get the CircleCollider2D on the targetObject
            CircleCollider2D targetCollider = targetObject.GetComponent<CircleCollider2D>();

            // Get the SpriteRenderer on the targetObject
            SpriteRenderer targetSpriteRenderer = targetObject.GetComponent<SpriteRenderer>();

            // Enable the Collider2D if it exists
            if (targetCollider != null)
            {
                targetCollider.enabled = true;
            }

            // Enable the SpriteRenderer if it exists
            if (targetSpriteRenderer != null)
            {
                targetSpriteRenderer.enabled = true;
            }
        }
    }
}
