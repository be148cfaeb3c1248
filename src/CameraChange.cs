/*
 * When a Player-tagged collider enters this trigger, turns off the first camera, turns on the
 * second, then disables the trigger collider so later entries do not repeat the swap.
 */
using UnityEngine;

public class CameraChange : MonoBehaviour
{
    public GameObject cam01;
    public GameObject cam02;
    public Collider col;
    
    
    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            cam01.gameObject.SetActive(false);
            cam02.gameObject.SetActive(true);
            col.enabled = false;
        }
    }




}
