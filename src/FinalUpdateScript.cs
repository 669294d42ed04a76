/*
 * Plays the sword source when Observer.ItemCollision_PlaySword fires and the scythe source when
 * ItemCollision_PlayShuriken fires. PlayMusic hands GameManager.song to MusicLooper.looper and has
 * no event subscription in this class.
 */
using UnityEngine;

public class FinalUpdateScript : MonoBehaviour
{
    public AudioSource aSourceSword;
    public AudioSource aSourceScythe;

    public void PlaySword()
    {
        aSourceSword.Play();
    }

    public void PlayScythe()
    {
        aSourceScythe.Play();
    }

    public void PlayMusic()
    {
        MusicLooper.looper.SetMusic(GameManager.song);
    }

    public virtual void Start()
    {

    }

    public virtual void Awake()
    {
        Observer.ItemCollision_PlaySword += PlaySword;
        // The shuriken event is wired to the scythe source.
        Observer.ItemCollision_PlayShuriken += PlayScythe;
    }

    public virtual void OnDestroy()
    {
        Observer.ItemCollision_PlaySword -= PlaySword;
        Observer.ItemCollision_PlayShuriken -= PlayScythe;
    }

    public virtual void Update()
    {

    }

    #region subscribe

    /// <summary>
    /// Subscribing functions onto OnEnable() / OnDisable()
    /// </summary>
    public virtual void OnEnable()
    {
        
        // Awake has already added these handlers, so they are taken off first.
        Observer.ItemCollision_PlaySword -= PlaySword;
        Observer.ItemCollision_PlaySword += PlaySword;
        Observer.ItemCollision_PlayShuriken -= PlayScythe;
        Observer.ItemCollision_PlayShuriken += PlayScythe;

    }

    public virtual void OnDisable()
    {
        
        // Both handlers come off here, so a disabled object plays neither sound even if the events
        // fire.
        Observer.ItemCollision_PlaySword -= PlaySword;
        Observer.ItemCollision_PlayShuriken -= PlayScythe;
    }



    #endregion
}
