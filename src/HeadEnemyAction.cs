/*
 * Turns 2D collisions on an enemy's head into damage on the EnemyManager above it, plus hit
 * feedback. The tag picks the damage. Most tags then flash the head red, show a text above it,
 * move the shared blood particles here and play one of three clips, while a HeadPlayer contact
 * only costs health and plays a clip. Update fades the flash back to the color captured in Start.
 * Every tag shared with the enemy body part deals the same damage there, so a hit's damage does
 * not depend on where it lands.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeadEnemyAction : MonoBehaviour
{
    public KickUiText _kickUiText;
    public AudioClip _soundKick, _soundKickWithWeaponsCol, _soundKickWithWeaponsTup;

    private SoundManager sm;
    /// <summary>
    /// The first EnemyManager on this object or a parent. It holds the health shared with the body
    /// parts, so if none is found every hit throws.
    /// </summary>
    private EnemyManager em;
    private SpriteRenderer sr;
    /// <summary>
    /// Set to 1 on each hit and lowered by the frame time in Update. At 0 the head is back to
    /// _startColor.
    /// </summary>
    private float _colorLerp;
    private GameManager gm;
    private ParticleSystem ps;
    /// <summary>
    /// Text position for the current hit. Each case sets it before KickTextAndEffectsBloods reads
    /// it.
    /// </summary>
    private Vector2 _newPos;

    /// <summary>
    /// The color read from the renderer in Start. It is the base every frame of Update lerps from.
    /// </summary>
    private Color _startColor;

    // Use this for initialization
    void Start()
    {
        sm = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        em = GetComponentInParent<EnemyManager>();
        sr = GetComponent<SpriteRenderer>();
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        // Blood particles shared with every other part that reads gm.Blood, so each hit moves the
        // same system.
        ps = gm.Blood.GetComponent<ParticleSystem>();
        _startColor = GetComponent<SpriteRenderer>().color;
    }

    /// <summary>
    /// Unity physics calls this once when a new contact begins, so staying in contact with the same
    /// object does not deal damage again until the contact ends.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        switch (collision.gameObject.tag)
        {
            // A HeadPlayer contact deals 17 but skips the flash, text and blood. _colorLerp and
            // the sprite color are left unchanged.
            case "HeadPlayer":
                em.DecrementHealthEnemies(17);
                sm.PlaySounds(_soundKick);
                break;
            case "ArmPlayer":
                // Damage comes first. If the enemy dies here and is deactivated, the text, blood
                // and sound steps below still run in this call.
                em.DecrementHealthEnemies(15);
                // The text is placed 18 units above the head and that offset is passed through
                // TransformDirection, so the head's rotation turns it about the head. For example,
                // (2, 3) becomes (2, 21) first.
                _newPos = new Vector2(transform.position.x, transform.position.y + 18f);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("HEAD PUNCH", _newPos);
                sm.PlaySounds(_soundKick);
                break;

            case "LegPlayer":
                em.DecrementHealthEnemies(20);
                _newPos = new Vector2(transform.position.x, transform.position.y + 18f);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                // Example: with the head at (10, 5) and turned 45 degrees about z, the (0, 18)
                // offset becomes about (-12.7, 12.7), so the text sits at about (-2.7, 17.7).
                KickTextAndEffectsBloods("HEAD KICK", _newPos);
                sm.PlaySounds(_soundKick);
                break;
            case "Katana":
                // Katana, Sword, Lightsaber and Sy use _soundKickWithWeaponsCol. Hammer and
                // Truncheon use _soundKickWithWeaponsTup, and Box uses _soundKick.
                em.DecrementHealthEnemies(20);
                _newPos = new Vector2(transform.position.x, transform.position.y + 18f);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("KATANA KICK", _newPos);
                sm.PlaySounds(_soundKickWithWeaponsCol);
                break;
            case "Sword":
                em.DecrementHealthEnemies(19);
                _newPos = new Vector2(transform.position.x, transform.position.y + 18f);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("SWORD KICK", _newPos);
                sm.PlaySounds(_soundKickWithWeaponsCol);
                break;
            case "Hammer":
                em.DecrementHealthEnemies(18);
                _newPos = new Vector2(transform.position.x, transform.position.y + 18f);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("HAMMER KICK", _newPos);
                sm.PlaySounds(_soundKickWithWeaponsTup);
                break;
            case "Truncheon":
                em.DecrementHealthEnemies(19);
                _newPos = new Vector2(transform.position.x, transform.position.y + 18f);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("TRUNCHEON KICK", _newPos);
                sm.PlaySounds(_soundKickWithWeaponsTup);
                break;
            case "Lightsaber":
                em.DecrementHealthEnemies(21);
                _newPos = new Vector2(transform.position.x, transform.position.y + 18f);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("LIGHTSABER KICK", _newPos);
                sm.PlaySounds(_soundKickWithWeaponsCol);
                break;
            case "RevolverShoot":
                // Shots show their text but play no clip.
                em.DecrementHealthEnemies(18);
                _newPos = new Vector2(transform.position.x, transform.position.y + 18f);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("REVOLVER SHOOT", _newPos);
                break;
            case "BlasterShoot":
                em.DecrementHealthEnemies(17);
                _newPos = new Vector2(transform.position.x, transform.position.y + 18f);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("BLASTER SHOOT", _newPos);
                break;
            case "Sy":
                em.DecrementHealthEnemies(18);
                _newPos = new Vector2(transform.position.x, transform.position.y + 18f);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("SY KICK", _newPos);
                sm.PlaySounds(_soundKickWithWeaponsCol);
                break;
            case "Box":
                em.DecrementHealthEnemies(17);
                _newPos = new Vector2(transform.position.x, transform.position.y + 18f);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("BOX KICK", _newPos);
                sm.PlaySounds(_soundKick);
                break;

            case "Stone":
                // Stone, Circular and Picks inline the flash and blood steps without text, so
                // _newPos keeps its previous value.
                em.DecrementHealthEnemies(5);
                GameManager._time = 0f;
                sr.color = Color.red;
                _colorLerp = 1f;
                gm.Blood.transform.position = transform.position;
                if (!ps.isPlaying)
                {
                    ps.Play();
                }
                sm.PlaySounds(_soundKickWithWeaponsTup);
                break;

            case "Circular":
                em.DecrementHealthEnemies(5);
                GameManager._time = 0f;
                sr.color = Color.red;
                _colorLerp = 1f;
                gm.Blood.transform.position = transform.position;
                if (!ps.isPlaying)
                {
                    ps.Play();
                }
                sm.PlaySounds(_soundKickWithWeaponsCol);
                break;

            case "Picks":
                em.DecrementHealthEnemies(3);
                GameManager._time = 0f;
                sr.color = Color.red;
                _colorLerp = 1f;
                gm.Blood.transform.position = transform.position;
                if (!ps.isPlaying)
                {
                    ps.Play();
                }
                sm.PlaySounds(_soundKickWithWeaponsCol);
                break;

            case "Zipper":
                em.DecrementHealthEnemies(10);
                // Zipper deactivates the object that hit, which then takes no part in collisions
                // while inactive. No clip is played.
                collision.gameObject.SetActive(false);
                GameManager._time = 0f;
                sr.color = Color.red;
                _colorLerp = 1f;
                gm.Blood.transform.position = transform.position;
                if (!ps.isPlaying)
                {
                    ps.Play();
                }
                break;

            default: break;
        }
    }

    // use when player collider clash with enemies body
    void Update()
    {
        // At 60 frames per second about 0.017 is removed each frame, so the red fades out in
        // roughly one second. Color.Lerp clamps t, so a small negative value still gives
        // _startColor.
        if (_colorLerp > 0)
        {
            _colorLerp -= Time.deltaTime;
        }
        sr.color = Color.Lerp(_startColor, Color.red, _colorLerp);
    }

    //Add New Bloods and Cool Text
    //@_posText needs for changes Kick-Text Pos, 'cause without him 2 effects are falling in one pos
    void KickTextAndEffectsBloods(string _namekick, Vector2 _posText)
    {
        // This static timer is shared by all parts and enemies and is reset on each hit.
        GameManager._time = 0f;
        sr.color = Color.red;
        _colorLerp = 1f;

        // The text uses the _newPos field, which each caller assigns just before this call.
        _kickUiText.ShowKickText(_namekick, _newPos);
        gm.Blood.transform.position = transform.position;

        // Play is only called when the system is idle. If it is already playing, it is only moved
        // to this head.
        if (!ps.isPlaying)
        {
            ps.Play();
        }
    }
}
