/*
 * Drains an oxygen value over time and mirrors it on a slider. When it hits zero, the dolphin is
 * deactivated and respawned two seconds later with full oxygen. RestoreOxygen and ReduceOxygen let
 * other scripts change the value, each clamped to 0..maxOxygen.
 */
using UnityEngine;
using UnityEngine.UI;

public class OxygenBar : MonoBehaviour
{
    public float maxOxygen = 100f;
    public float oxygenDepletionRate = 1f;
    public Slider oxygenSlider;
    public GameObject dolphin;
    public Vector3 respawnPosition;

    private float currentOxygen;

    void Start()
    {
        currentOxygen = maxOxygen;

        if (oxygenSlider != null)
        {
            oxygenSlider.maxValue = maxOxygen;
            oxygenSlider.value = currentOxygen;
        }
    }

    void Update()
    {
        if (currentOxygen > 0)
        {
            // At rate 1 and 60 frames per second, each frame removes about 0.0167, so 100 drains
            // in about 100 seconds.
            currentOxygen -= oxygenDepletionRate * Time.deltaTime;
            currentOxygen = Mathf.Clamp(currentOxygen, 0, maxOxygen);

            if (oxygenSlider != null)
            {
                oxygenSlider.value = currentOxygen;
            }
        }
        else
        {
            OxygenDepleted();
        }
    }

    void OxygenDepleted()
    {
        Debug.Log("Oxygen depleted! Dolphin is deactivated!");

        if (dolphin != null)
        {
            dolphin.SetActive(false);
            // The method is scheduled by its name string, so this text must match RespawnDolphin
            // exactly.
            Invoke("RespawnDolphin", 2f);
        }
    }

    void RespawnDolphin()
    {
        if (dolphin != null)
        {
            dolphin.transform.position = respawnPosition;
            dolphin.SetActive(true);
            // Refilling here sends Update back to the draining branch.
            currentOxygen = maxOxygen;

            if (oxygenSlider != null)
            {
                oxygenSlider.value = currentOxygen;
            }
        }
    }
    public void RestoreOxygen(int amount)
    {
        // The int amount is added and then clamped, so 20 on top of 90 with max 100 gives 100.
        currentOxygen = Mathf.Clamp(currentOxygen + amount, 0, maxOxygen);
        oxygenSlider.value = currentOxygen;

        // Play restore sound when oxygen reaches max
        if (currentOxygen == maxOxygen && restoreSound != null)
        {
            // After clamping, the exact equality holds whenever a restore reaches full, including
            // one made when already full.
            AudioSource.PlayClipAtPoint(restoreSound, transform.position);
        }
    }

    public void ReduceOxygen(int amount)
    {
        currentOxygen = Mathf.Clamp(currentOxygen - amount, 0, maxOxygen);
        oxygenSlider.value = currentOxygen;
    }

    public AudioClip restoreSound; // AudioClip for oxygen restore sound
}
