/*
 * Steers a Rigidbody2D toward the mouse cursor in world space. Each physics step turns the body to
 * face the cursor, pushes it with a force that weakens near the cursor, then caps total speed and
 * downward speed. Holding the left button swaps in boost force and speed limits, which ease back
 * over transitionDuration after release. Right clicks and Escape are latched in Update and handled
 * in FixedUpdate, either firing a cooldown-limited echo projectile or quitting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Swimming : MonoBehaviour
{
    public float followForce = 10f;
    public float maxSpeed = 5f;
    public float specialFollowForce = 50f;
    public float specialMaxSpeed = 50f;
    public float transitionDuration = 1f;
    public Vector2 offset = Vector2.zero;
    public float stopDistance = 0.5f;
    public float maxFallSpeed = -2f;
    public float rotationSpeed = 5f;
    public float minRotationSpeed = 1f;
    public Vector2 centerOfGravityOffset;

    private Rigidbody2D rb;
    private bool isSpeedBoosting = false;
    private float currentFollowForce;
    private float currentMaxSpeed;
    private bool canUseEcho = true;
    private bool echoPressed = false;
    private bool escapePressed = false;
    public float echoCooldown = 5f;
    public float echoSpeed = 10f;
    public GameObject echoPrefab;
    public AudioClip echoSound;
    public AudioClip speedBoostSound;
    private bool canPlaySpeedBoostSound = true;
    public float echoRotationAngle = 0f;


    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        rb.gravityScale = 0.1f;
        currentFollowForce = followForce;
        currentMaxSpeed = maxSpeed;
    }

    // A press lasts one rendered frame, which may run no physics step, so it is kept for the next one.
    void Update()
    {
        echoPressed |= Input.GetMouseButtonDown(1);
        escapePressed |= Input.GetKeyDown(KeyCode.Escape);
    }

    void FixedUpdate()
    {
        HandleSpeedBoost();

        Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Vector2 targetPosition = new Vector2(mousePosition.x, mousePosition.y) + offset;

        Vector2 shiftedCenter = rb.position + centerOfGravityOffset;
        Vector2 direction = targetPosition - shiftedCenter;
        float distanceToMouse = direction.magnitude;
        // Turning slows as the cursor comes within stopDistance. With stopDistance 0.5 and the
        // cursor 0.25 away, the factor is Lerp(1, 5, 0.5) = 3 with the default speeds.
        float rotationSpeedFactor = Mathf.Lerp(minRotationSpeed, rotationSpeed, Mathf.Clamp01(distanceToMouse / stopDistance));
        // Subtracting 90 degrees points the body's up axis at the cursor, which is the same
        // transform.up used to launch echoes.
        float targetRotation = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 90f;
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so each step turns by the
        // factor times that step.
        rb.rotation = Mathf.LerpAngle(rb.rotation, targetRotation, rotationSpeedFactor * Time.deltaTime);

        // Force scales linearly inside stopDistance and is full beyond it. At 0.1 from the cursor,
        // with stopDistance 0.5, only a fifth of the force applies.
        float proximityFactor = Mathf.Clamp01(distanceToMouse / stopDistance);
        Vector2 force = direction.normalized * currentFollowForce * proximityFactor;
        rb.AddForce(force);

        // Rescaling the normalized velocity keeps its direction while limiting its length to
        // currentMaxSpeed.
        if (rb.velocity.magnitude > currentMaxSpeed)
        {
            rb.velocity = rb.velocity.normalized * currentMaxSpeed;
        }

        // With the default of -2 this limits only downward speed, and upward motion is untouched.
        if (rb.velocity.y < maxFallSpeed)
        {
            rb.velocity = new Vector2(rb.velocity.x, maxFallSpeed);
        }
        // Right-click Echo ability
        if (echoPressed && canUseEcho)
        {
            SpawnEcho();
            StartCoroutine(EchoCooldown());
        }
        // The latch is cleared every step, even during cooldown, so a right click made then is
        // dropped, not queued.
        echoPressed = false;

        // Quit the game
        if (escapePressed)
        {
            Application.Quit();
        }
    }

    void HandleSpeedBoost()
    {
        // This reads the held state rather than a press, so boost values apply on every step while
        // the left button is down.
        if (Input.GetMouseButton(0))
        {
            isSpeedBoosting = true;
            currentFollowForce = specialFollowForce;
            currentMaxSpeed = specialMaxSpeed;

            // Play speed boost sound with delay
            if (speedBoostSound != null && canPlaySpeedBoostSound)
            {
                AudioSource.PlayClipAtPoint(speedBoostSound, transform.position);
                canPlaySpeedBoostSound = false;
                StartCoroutine(SpeedBoostSoundCooldown());
            }
        }
        else if (isSpeedBoosting)
        {
            isSpeedBoosting = false;
            // The easing starts only once per release, because isSpeedBoosting is cleared first.
            StartCoroutine(SmoothTransitionToNormal());
        }
    }

    IEnumerator SpeedBoostSoundCooldown()
    {
        yield return new WaitForSeconds(5f); // 5-second delay between speed boost sounds
        canPlaySpeedBoostSound = true;
    }

    IEnumerator SmoothTransitionToNormal()
    {
        float elapsedTime = 0f;
        // Starting values are captured so the easing runs from whatever limits were in force at
        // release.
        float initialFollowForce = currentFollowForce;
        float initialMaxSpeed = currentMaxSpeed;

        while (elapsedTime < transitionDuration)
        {
            elapsedTime += Time.deltaTime;
            currentFollowForce = Mathf.Lerp(initialFollowForce, followForce, elapsedTime / transitionDuration);
            currentMaxSpeed = Mathf.Lerp(initialMaxSpeed, maxSpeed, elapsedTime / transitionDuration);
            yield return null;
        }

        currentFollowForce = followForce;
        currentMaxSpeed = maxSpeed;
    }

    void SpawnEcho()
    {
        // The echo spawns two units ahead along the body's up axis.
        Vector2 spawnPosition = (Vector2)transform.position + ((Vector2)transform.up * 2f);
        GameObject echoInstance = Instantiate(echoPrefab, spawnPosition, Quaternion.identity);
        // The echo's rotation comes from echoRotationAngle, not the dolphin's heading. Each spawn
        // lowers that angle by 90, so from the default, successive echoes get 0, -90, -180, -270
        // and so on.
        echoInstance.transform.rotation = Quaternion.Euler(0, 0, echoRotationAngle); // Adjust the angle as needed

        AudioSource echoSource = echoInstance.AddComponent<AudioSource>();
        echoSource.clip = echoSound;
        echoSource.Play();

        Rigidbody2D echoRb = echoInstance.GetComponent<Rigidbody2D>();
        // Velocity follows the dolphin's up axis, whatever the echo's own rotation.
        echoRb.velocity = transform.up * echoSpeed;

        // Each echo is removed three seconds after it spawns.
        Destroy(echoInstance, 3f);
        echoRotationAngle -= 90; // Adjust the angle as needed
    }






    IEnumerator EchoCooldown()
    {
        // canUseEcho stays false for echoCooldown seconds, 5 by default, which blocks the spawn
        // branch in FixedUpdate.
        canUseEcho = false;
        yield return new WaitForSeconds(echoCooldown);
        canUseEcho = true;
    }
}
