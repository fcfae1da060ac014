/*
 * Ties this object's audio to its animation. With playonce set, the audio plays only on the first
 * frame the animation is seen playing. Otherwise, audio starts whenever the animation plays in
 * silence and stops when the animation stops.
 */
using UnityEngine;

public class s_soundforanim : MonoBehaviour {
  public bool playonce;
  private bool has_played = false;
    void Start () {
    }
    
    void Update () {
      if (playonce) {
        if (animation.isPlaying && (!has_played)) {
          audio.Play();
          has_played = true;
        }
        return;
      }
      if (animation.isPlaying && (!audio.isPlaying)) {
        audio.Play();
      }
      if (!(animation.isPlaying) && (audio.isPlaying)) {
        audio.Stop();
      }
    }
}
