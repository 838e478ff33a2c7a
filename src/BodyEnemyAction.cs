/*
 * Turns 2D collisions on one enemy body part into damage and hit feedback. OnCollisionEnter2D
 * picks a damage amount from the other object's tag and passes it to the EnemyManager found in the
 * parents. It then flashes the sprite red and moves the shared blood particle system here. For
 * most tags it also shows a named text above the part and plays one of three clips. Update fades
 * the flash back over about a second to the color read in Start, and Start must run before any hit
 * because it fills every reference the handlers use.
 */
using UnityEngine;
using UnityEngine.UI;

public class BodyEnemyAction : MonoBehaviour
{
    public KickUiText _kickUiText;
    public AudioClip _soundKick, _soundKickWithWeaponsCol, _soundKickWithWeaponsTup;

    private SoundManager sm;
    private EnemyManager em;
    private SpriteRenderer sr;
    /// <summary>
    /// Flash strength, from 1 (full red) down to 0 (start color). Each hit sets it to 1 and Update
    /// lowers it by the frame time.
    /// </summary>
    private float _colorLerp;
    private GameManager gm;
    private ParticleSystem ps;
    /// <summary>
    /// Text position for the current hit. Each case writes it just before calling
    /// KickTextAndEffectsBloods, which shows the text at this field's value, so it must be set
    /// first.
    /// </summary>
    private Vector2 _newPos;

    /// <summary>
    /// The sprite's color as it was in Start. Update always lerps from this color, so once the
    /// flash ends any color set on the renderer later is replaced by it.
    /// </summary>
    private Color _startColor;

    // Use this for initialization
    void Start()
    {
        // GameObject.Find returns null when no object has that name. The scene therefore needs
        // objects named SoundManager and GameManager, or Start throws on these lookups.
        sm = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        // Searches this object and then its parents. Every hit on this part lowers that one
        // manager's health, so all parts under the same enemy share a single health pool.
        em = GetComponentInParent<EnemyManager>();
        sr = GetComponent<SpriteRenderer>();
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        // A single particle system is shared by every part that reads gm.Blood, so hits move it
        // rather than create new ones.
        ps = gm.Blood.GetComponent<ParticleSystem>();
        _startColor = GetComponent<SpriteRenderer>().color;
    }

    // Collider while clash
    void OnCollisionEnter2D(Collision2D collision)
    {
        // Tags are matched as exact strings. Any tag not listed falls to default, and the contact
        // does nothing.
        switch (collision.gameObject.tag)
        {
            case "ArmPlayer":
                // Damage is applied first. If it drops health to zero or below, the manager
                // deactivates the whole enemy, yet the rest of this case still runs its text,
                // blood and sound steps.
                em.DecrementHealthEnemies(15);
                // The text sits 18 units above the part, then that offset goes through
                // TransformDirection, so it turns with the part about the part. For example, a part
                // at (2, 3) gives (2, 21) before that step.
                _newPos = new Vector2(transform.position.x, transform.position.y + 18f);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("BODY PUNCH", _newPos);
                sm.PlaySounds(_soundKick);
                break;

            case "LegPlayer":
                em.DecrementHealthEnemies(20);
                _newPos = new Vector2(transform.position.x, transform.position.y + 18f);
                // Example: with the part turned 90 degrees about z, the (0, 18) offset becomes
                // (-18, 0), so the text sits 18 units to the left. TransformDirection ignores
                // scale, so the distance stays 18.
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("BODY KICK", _newPos);
                sm.PlaySounds(_soundKick);
                break;

            case "Katana":
                // Weapon tags deal 17 to 21 and choose a clip by weapon. Katana, Sword, Lightsaber
                // and Sy use _soundKickWithWeaponsCol, Hammer and Truncheon use
                // _soundKickWithWeaponsTup, and Box uses _soundKick.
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
                // Shot tags show their text but play no clip.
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
                // Stone, Circular and Picks repeat the flash and blood steps of
                // KickTextAndEffectsBloods inline but show no text. _newPos keeps whatever value
                // the last text hit left in it.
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
                // Zipper deactivates the object that hit, so that object takes no part in
                // collisions while inactive. No clip is played.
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
        // Example: at 60 frames per second each frame removes about 0.017, so a hit fades from red
        // to the start color in about one second. Color.Lerp clamps t to 0..1, so a slightly
        // negative value still gives the start color.
        if (_colorLerp > 0)
        {
            _colorLerp -= Time.deltaTime;
        }
        sr.color = Color.Lerp(_startColor, Color.red, _colorLerp);
    }


    // Add New Bloods and Cool Text
    // _posText needs for changes Kick-Text Pos, 'cause without him 2 effects are falling in one pos
    void KickTextAndEffectsBloods(string _namekick, Vector2 _posText)
    {
        // Every hit resets the static GameManager._time before the flash starts. That value is
        // shared by all parts and enemies.
        GameManager._time = 0f;
        sr.color = Color.red;
        _colorLerp = 1f;

        _kickUiText.ShowKickText(_namekick, _newPos);
        // The blood system is moved even while it is playing. Play is only called when it is idle,
        // so a second hit during a running burst does not restart it.
        gm.Blood.transform.position = transform.position;

        if (!ps.isPlaying)
        {
            ps.Play();
        }
    }
}
