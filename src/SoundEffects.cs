/*
 * Holds five serialized AudioSources and exposes one public method per effect that plays its
 * source, for other code to trigger by name.
 */
using UnityEngine;

public class SoundEffects : MonoBehaviour
{

    [SerializeField] private AudioSource run;

    [SerializeField] private AudioSource iceaxe;

    [SerializeField] private AudioSource land;

    [SerializeField] private AudioSource antenna;

    [SerializeField] private AudioSource landingOnHoverboard;


    
     public void RunSound() {
     run.Play();
   }

   public void LandingSound() {
     land.Play();
   }

   public void HoverboardLanding() {
     landingOnHoverboard.Play();
   }



   public void IceAxe() {

     iceaxe.Play();
   }

   public void AntennaBroke() {
     antenna.Play();
   }



}
