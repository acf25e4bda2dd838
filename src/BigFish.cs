using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stays put until the dolphin bumps into it while holding the pearl, then plays its animation
/// once, hides the pearl icon and rises moveUpDistance units.
/// </summary>
public class BigFish : MonoBehaviour
{
    public GameObject dolphin;
    public GameObject pearlPrefab;
    public Transform pearlSpawnPoint;
    public float moveUpDistance = 20f; // Distance to move up
    public float moveUpSpeed = 2f;
    private bool isPearlCollected;
    private Animator animator;
    private bool isMovingUp;
    private Vector3 targetPosition;
    public Image pearlImage;
    public AudioClip animationSound;
    private AudioSource audioSource;

    void Start()
    {
        // Get the Animator component
        animator = GetComponent<Animator>();

        if (animator != null)
        {
            // The Animator is held off so the fish sits still until the pearl is delivered;
            // enabling it in OnCollisionEnter2D is what starts the animation.
            animator.enabled = false; // Disable Animator at start
        }

        // Get or assign an AudioSource component
        audioSource = GetComponent<AudioSource>();
        if (audioSource == null)
        {
            // Adding a source here lets PlayOneShot run even when the prefab carries no
            // AudioSource.
            audioSource = gameObject.AddComponent<AudioSource>();
        }
    }

    void Update()
    {
        if (isMovingUp)
        {
            // Move up smoothly
            transform.position = Vector3.MoveTowards(transform.position, targetPosition, moveUpSpeed * Time.deltaTime);

            // Check if reached the target position
            if (Vector3.Distance(transform.position, targetPosition) < 0.1f)
            {
                isMovingUp = false; // Stop moving
            }
        }
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Dolphin"))
        {
            // Set only by CollectPearl, so a bump without the pearl just logs and changes nothing.
            if (isPearlCollected)
            {
                Debug.Log("Big Fish animation triggered!");
                if (animator != null)
                {
                    animator.enabled = true; // Enable the Animator
                    animator.Play("chobotnica animacia"); // Play the animation
                   
                    // The pearl icon is hidden only inside the Animator check, so a fish without
                    // an Animator rises but leaves the icon showing.
                    pearlImage.enabled = false;
                }

                // Play animation sound
                if (audioSource != null && animationSound != null)
                {
                    audioSource.PlayOneShot(animationSound); // Play the animation sound
                }

                // Set the target position to move up
                targetPosition = transform.position + new Vector3(0, moveUpDistance, 0);
                isMovingUp = true; // Start moving up

                // Cleared so a second bump needs another CollectPearl call before the fish reacts
                // again.
                isPearlCollected = false; // Reset for next interaction
            }
            else
            {
                Debug.Log("You need to collect the Pearl first!");
            }
        }
    }

    // Method to notify the BigFish of Pearl collection
    public void CollectPearl()
    {
        isPearlCollected = true;
        Debug.Log("Big Fish notified of Pearl collection.");
        // This runs after PearlScript destroys itself, so the lookup may find nothing and log an
        // error even when collection worked.
        if (FindObjectOfType<PearlScript>() == null)
        {
            Debug.LogError("PearlScript not found!");
        }
    }
}
