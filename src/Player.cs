/*
 * Turns keyboard input into Movement calls and handles hits from projectiles. H and J turn the
 * player, and A jumps only while Movement reports ground contact. A collision with a
 * Projectil-tagged object applies the current stage's damage to Life and starts an immunity window
 * of inmunidadTime seconds, during which further hits are ignored. Update ends the window when the
 * time is up. When Life raises DieAction, ProjectileManager ends the game at once.
 */
using UnityEngine;

public class Player : MonoBehaviour
{  
    float horizontalAxis;

    [Header("Settings")]

    [SerializeField] Movement movement;

    [SerializeField] Life life;

    [SerializeField] ProjectileManager projectileManager;

    [SerializeField] AudioSource aSourcePlayerSFX;
    [SerializeField] AudioClip clipHahaha;
    [SerializeField] AudioClip clipMove;

    [SerializeField] ParticleSystem particlePeo;
    [SerializeField] ParticleSystem particleHit;

    [SerializeField] Animator camAnimator;

    [Header("Inmunidad")]

    [SerializeField] float inmunidadTime;
    float inmuneTimer;
    float startInmune;
    bool isInmune;


    private void Awake()
    {
        // Subscribed in Awake and removed in OnDestroy, so Life does not keep calling into a
        // destroyed Player.
        life.DieAction += Die;
    }

    void Update()
    {
        //Movement

        if (Input.GetKey(KeyCode.J))
        {
            // J is checked first, so holding both J and H turns in the positive direction.
            horizontalAxis = 1;
        }
        else if (Input.GetKey(KeyCode.H))
        {
            horizontalAxis = -1;
        }
        else
        {
            horizontalAxis = 0;
        }

        // With no turn key held, Movement.Rotate is not called, so the last angular velocity it
        // set is not reset to zero here.
        if (horizontalAxis != 0)
        { 
            Rotate();
        }

        // GetKeyDown is true only on the press frame, so holding A does not repeat jumps.
        if (Input.GetKeyDown(KeyCode.A) && movement.isGrounded)
        {
            Jump();
        }

        if (isInmune)
        {
            Inmunidad();
        }

    }

    void Inmunidad()
    {
        // Time since the hit: a hit at 10.0 s with inmunidadTime 1.5 ends immunity on the first
        // frame at or after 11.5 s.
        inmuneTimer = Time.time - startInmune;

        if(inmuneTimer >= inmunidadTime)
        {
            EndInmunidad();
        }
    }

    void Rotate()
    {
        movement.Rotate(horizontalAxis);
    }

    void Jump()
    {
        movement.Jump();

        particlePeo.Play();
        aSourcePlayerSFX.PlayOneShot(clipMove, 0.3f);
    }

    void Die()
    {
        print("Die");
        projectileManager.InstaGameOver();
    }

    void EndInmunidad()
    {
        isInmune = false;
        particleHit.Stop();
        life.EnableCanvasLife(false);
        
    }

    void TakeDmg()
    {
        // Damage is read from the active stage, so ProjectileManager.activeStat must be set before
        // the first hit.
        life.TakeDmg(projectileManager.activeStat.projectileDmg);
        particleHit.Play();
        aSourcePlayerSFX.PlayOneShot(clipHahaha);

        // OnCollisionEnter skips hits while isInmune is true, so a new window never starts before
        // the current one ends.
        inmuneTimer = 0;
        startInmune = Time.time;
        isInmune = true;
        life.EnableCanvasLife(true);
        camAnimator.SetTrigger("Shake");
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (!isInmune && collision.collider.CompareTag("Projectil"))
        {
            TakeDmg();
        }
    }

    private void OnDestroy()
    {
         life.DieAction -= Die;
    }
}
