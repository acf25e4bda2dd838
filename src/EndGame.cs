/*
 * Hides the end-game object at start and shows it whenever an object tagged Dolphin enters this
 * trigger, ignoring other tags.
 */
using UnityEngine;

public class EndGame : MonoBehaviour
{
    public GameObject endGameImage; // Assign in the Inspector

    void Start()
    {
        endGameImage.SetActive(false); // Ensure it starts disabled
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Dolphin")) // Ensure tag matches
        {
            if (endGameImage != null)
            {
                // Nothing here hides it again, so later entries leave it shown.
                endGameImage.SetActive(true);
                Debug.Log("Image enabled successfully!");
            }
            else
            {
                Debug.LogError("EndGameImage is null! Assign it in the Inspector.");
            }
        }
    }
}
