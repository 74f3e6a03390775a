/*
 * Reports splashes to the parent's Water component. Entering a non-Ground collider that has a
 * rigidbody calls Splash with this x and the stored mass, then zeroes mass. mass starts at 0, so
 * an entry before any exit passes 0.
 */
using UnityEngine;

public class WaterDetector : MonoBehaviour {

    float mass;

    void OnTriggerEnter2D(Collider2D Hit)
    {
        if (Hit.tag != "Ground" && Hit.attachedRigidbody != null)
        {
            transform.parent.GetComponent<Water>().Splash(transform.position.x, mass);
            mass = 0;  //class-wide variable set to 0 to prevent further triggering
        }
    }

     void OnTriggerExit2D(Collider2D Hit)
     {
         // Leaving a wave-tagged collider re-arms mass at 0.08, and any other tag re-arms it at
         // 0.15. Tags other than Stick and Ground are also logged.
         if (Hit.tag == "wave")
         {
             mass = 0.08f;
             return;
         }
         else if (Hit.tag == "Stick")
         {
         }
         else if (Hit.tag == "Ground")
         {
         }
         else 
         { 
             Debug.Log("Test : " + Hit.tag);
         } 

         mass = 0.15f;
     }
    
}
