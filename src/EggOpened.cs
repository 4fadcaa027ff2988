/*
 * Plays the egg-opening animation and effects and hands control back to EggControl. StartAnim
 * starts the egg and card clips and restarts the sound. When the static eggopened delegate fires,
 * StartEffect releases EggControl's lock, spawns an effect and later asks EggControl to show the
 * results. EggCardResetZero returns the card to its first clip once a result view closes.
 */
using UnityEngine;

public class EggOpened : MonoBehaviour {
    public delegate void Egg();
    static public Egg eggopened;
    static public Egg eggrotate;
    public Animation anim_d;
    public AnimationClip[] dan;
    public Animation anim_c;
    public AnimationClip[] card;
    public GameObject eff;
    public GameObject eff_rotate;
    private Animator animator;
    public Animation kaAnim;
    public EggControl eggcontrol;
    AudioSource audio_egg;

    private void Awake()
    {
        audio_egg = GetComponent<AudioSource>();
    }

    // Use this for initialization
    void Start () {
        animator = GetComponent<Animator>();
        // The handlers are added to static delegates at Start and removed in OnDestroy.
        eggopened += StartEffect;
        eggrotate += RotateEff;
    }

    private void OnDestroy()
    {
        eggopened -= StartEffect;
        eggrotate -= RotateEff;
    }

    public void PanelOpenShowCardOut()
    {
        // Only assigns the clip; it plays later through EggCardResetZero's anim_c or this
        // Animation's own playback.
        kaAnim.clip = card[0];
    }

    private void RotateEff()
    {
        Instantiate(eff_rotate.gameObject, this.transform.position + new Vector3(0f, 1.5f, 0f), this.transform.rotation);
    }

    public  void StartAnim()
    {
        animator.SetBool("open",true);
        anim_d.clip = dan[0];
        anim_c.clip = card[1];
        anim_d.Play();
        anim_c.Play();
        audio_egg.time = 0f;
        audio_egg.Play();
    }

    public void StartEffect()
    {
        eggcontrol.EggOpenOver();
        Instantiate(eff.gameObject, this.transform.position + new Vector3(0f, 1.5f, 0f), this.transform.rotation);
        anim_d.clip = dan[1];
        // The 1.5-second delay lets the effect play before the result panel appears.
        Invoke("ShowCard", 1.5f);
    }

    private void ShowCard()
    {
        eggcontrol.EggOpened();
    }

    public void EggCardResetZero()
    {
        anim_c.clip = card[0];
        anim_c.Play();
    }
}
