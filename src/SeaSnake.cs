/*
 * A trap that shifts from inactiveColor to activeColor while the Dolphin-tagged object stays in
 * its trigger. After timeToActivate seconds, a coroutine takes oxygenDamage from the dolphin's
 * OxygenBar, once at once and then every continuousDamageDelay seconds while the dolphin remains.
 * Leaving stops the damage and fades the color back over resetTime. trapActivated blocks re-arming
 * until a fade clears it.
 */
using System.Collections;
using UnityEngine;

public class SeaSnake : MonoBehaviour
{
    public float timeToActivate = 3f;
    public float continuousDamageDelay = 2f;
    public float resetTime = 3f;
    public Color inactiveColor = Color.black;
    public Color activeColor = Color.red;
    public int oxygenDamage = 20; // Oxygen loss when dolphin is in trap

    private SpriteRenderer spriteRenderer;
    private bool isDolphinInZone = false;
    private bool trapActivated = false;
    private float elapsedTime = 0f;
    private Coroutine damageCoroutine;

    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.color = inactiveColor;
    }

    void Update()
    {
        if (isDolphinInZone && !trapActivated)
        {
            // Color.Lerp clamps its fraction to 0..1, so with timeToActivate 3 the color is
            // halfway at 1.5 seconds and fully active at 3.
            elapsedTime += Time.deltaTime;
            // Gradually change the color from inactive to active
            spriteRenderer.color = Color.Lerp(inactiveColor, activeColor, elapsedTime / timeToActivate);

            if (elapsedTime >= timeToActivate)
            {
                ActivateTrap();
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Entering while trapActivated is true, including during the fade after an exit, is
        // ignored until that fade clears the flag.
        if (other.CompareTag("Dolphin") && !trapActivated)
        {
            isDolphinInZone = true;
            elapsedTime = 0f;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Dolphin"))
        {
            isDolphinInZone = false;
            elapsedTime = 0f;

            // Stop damage coroutine
            if (damageCoroutine != null)
            {
                // Stopping the coroutine ends damage at once, instead of after its current wait,
                // so no further hit lands after leaving.
                StopCoroutine(damageCoroutine);
                damageCoroutine = null;
            }

            // Smoothly reset the trap color when the dolphin exits the zone
            StartCoroutine(SmoothColorTransition(spriteRenderer.color, inactiveColor, resetTime));
        }
    }

    void ActivateTrap()
    {
        trapActivated = true;
        // The handle is stored so OnTriggerExit2D can stop this exact coroutine.
        damageCoroutine = StartCoroutine(ApplyContinuousDamage());
    }

    IEnumerator ApplyContinuousDamage()
    {
        // The first hit lands the moment the trap activates, and later hits follow each delay.
        // With delay 2, a 5-second stay after activation gives hits at 0, 2 and 4 seconds.
        ApplyDamage();

        while (isDolphinInZone)
        {
            yield return new WaitForSeconds(continuousDamageDelay);
            ApplyDamage();
        }

        trapActivated = false;
        StartCoroutine(SmoothColorTransition(activeColor, inactiveColor, resetTime));
    }

    void ApplyDamage()
    {
        // The dolphin is looked up by tag on each hit, not taken from the collider that entered.
        GameObject dolphin = GameObject.FindGameObjectWithTag("Dolphin");
        if (dolphin != null)
        {
            OxygenBar oxygenScript = dolphin.GetComponent<OxygenBar>();
            if (oxygenScript != null)
            {
                oxygenScript.ReduceOxygen(oxygenDamage);
            }
        }
    }

    IEnumerator SmoothColorTransition(Color startColor, Color endColor, float duration)
    {
        float t = 0;

        while (t < duration)
        {
            t += Time.deltaTime;
            spriteRenderer.color = Color.Lerp(startColor, endColor, t / duration);
            yield return null;
        }

        spriteRenderer.color = endColor;
        // The flag is cleared only after the fade, so the trap re-arms once its color is back to
        // inactive.
        trapActivated = false;
    }
}
