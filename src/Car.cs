/*
 * Freezes time and ends the mini-game on touching a hurdle.
 */
using UnityEngine;

public class Car : MonoBehaviour
{
   void OnTriggerEnter2D(Collider2D other)
   {
      if(other.tag == "Hurdle")
      {
         Time.timeScale = 0;
         CarMiniGame.Instance.GamOver();
      }
   }
}
