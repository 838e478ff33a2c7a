/*
 * Turns 2D collisions on one part of the player's stickman into lost player health and hit
 * feedback. OnCollisionEnter2D maps the other object's tag to a damage amount and sends it to the
 * PlayerManager in the parents. For most tags it then flashes the part red, places a hit text
 * above it through KickTextAndEffectsBloods, moves the shared blood particles here and plays a
 * clip. Update fades the flash back toward _colorStickmanPart, and Start must run first because it
 * looks up every reference the handlers and InsertSpriteRenderer use.
 */
using UnityEngine;
using UnityEngine.UI;

public class BodyPlayerAction : MonoBehaviour
{
    public KickUiText _kickUiText;
    /// <summary>
    /// This is the base color the flash fades back to. Start overwrites any value set in the
    /// inspector with white.
    /// </summary>
    public Color _colorStickmanPart;
    public AudioClip _soundKick, _soundKickWithWeaponsCol, _soundKickWithWeaponsTup;

    private SoundManager sm;
    private PlayerManager pm;
    private SpriteRenderer sr;
    /// <summary>
    /// Set to 1 right after a hit, then lowered by the frame time in Update toward 0, at which
    /// point the part shows _colorStickmanPart again.
    /// </summary>
    private float _colorLerp;
    private GameManager gm;
    private ParticleSystem ps;
    /// <summary>
    /// Text position for the current hit. Each case writes it before KickTextAndEffectsBloods,
    /// which shows the text at this field's value.
    /// </summary>
    private Vector2 _newPos;

    // Use this for initialization
    void Start()
    {
        sm = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        // Damage goes to the first PlayerManager found on this object or its parents. Without one,
        // pm stays null and the first hit throws.
        pm = GetComponentInParent<PlayerManager>();
        sr = GetComponent<SpriteRenderer>();
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        // gm.Blood is one object shared by all parts, so only one blood effect plays at a time and
        // each hit moves it.
        ps = gm.Blood.GetComponent<ParticleSystem>();

        _colorStickmanPart = Color.white;
    }

    // Colliders while player clash
    void OnCollisionEnter2D(Collision2D collision)
    {
        // Tags are compared as exact strings. Any tag without a case, HeadPlayer among them, falls
        // to default and does nothing.
        switch (collision.gameObject.tag)
        {
            case "ArmEnemy":
                // Enemy arm hits cost 5 and enemy leg hits cost 10. ArmPlayer and LegPlayer below
                // cost the same amounts, so limb hits count alike whichever tag they carry.
                pm.DecrementHealthPlayer(5);
                // The text goes 18 units above the part and is then turned about the part by its
                // rotation through TransformDirection. For example, (2, 3) becomes (2, 21) before
                // that step.
                _newPos = new Vector2(transform.position.x, transform.position.y + 18f);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("BODY PUNCH", _newPos);
                sm.PlaySounds(_soundKick);
                break;

            case "LegEnemy":
                pm.DecrementHealthPlayer(10);
                _newPos = new Vector2(transform.position.x, transform.position.y + 18f);
                // Example: with the part at (4, 0) and turned 180 degrees about z, the offset (0,
                // 18) becomes (0, -18). The text then lands at (4, -18), below the part.
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("BODY KICK", _newPos);
                sm.PlaySounds(_soundKick);
                break;

            case "ArmPlayer":
                pm.DecrementHealthPlayer(5);
                _newPos = new Vector2(transform.position.x, transform.position.y + 18f);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("BODY PUNCH", _newPos);
                sm.PlaySounds(_soundKick);
                break;

            case "LegPlayer":
                pm.DecrementHealthPlayer(10);
                _newPos = new Vector2(transform.position.x, transform.position.y + 18f);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("BODY KICK", _newPos);
                sm.PlaySounds(_soundKick);
                break;

            case "Katana":
                // Each weapon costs the player exactly 5 less than it costs an enemy in the enemy
                // part scripts: Katana 15 against 20, Sword 14 against 19, Lightsaber 16 against
                // 21, Box 12 against 17.
                pm.DecrementHealthPlayer(15);
                _newPos = new Vector2(transform.position.x, transform.position.y + 18f);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("KATANA KICK", _newPos);
                sm.PlaySounds(_soundKickWithWeaponsCol);
                break;

            case "Sword":
                pm.DecrementHealthPlayer(14);
                _newPos = new Vector2(transform.position.x, transform.position.y + 18f);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("SWORD KICK", _newPos);
                sm.PlaySounds(_soundKickWithWeaponsCol);
                break;

            case "Hammer":
                pm.DecrementHealthPlayer(13);
                _newPos = new Vector2(transform.position.x, transform.position.y + 18f);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("HAMMER KICK", _newPos);
                sm.PlaySounds(_soundKickWithWeaponsTup);
                break;

            case "Truncheon":
                pm.DecrementHealthPlayer(14);
                _newPos = new Vector2(transform.position.x, transform.position.y + 18f);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("TRUNCHEON KICK", _newPos);
                sm.PlaySounds(_soundKickWithWeaponsTup);
                break;

            case "Lightsaber":
                pm.DecrementHealthPlayer(16);
                _newPos = new Vector2(transform.position.x, transform.position.y + 18f);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("LIGHTSABER KICK", _newPos);
                sm.PlaySounds(_soundKickWithWeaponsCol);
                break;

            case "RevolverShoot":
                pm.DecrementHealthPlayer(13);
                // The shot object is deactivated on contact, so it takes no further part in
                // collisions while inactive. Shots play no clip.
                collision.gameObject.SetActive(false);
                _newPos = new Vector2(transform.position.x, transform.position.y + 18f);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("REVOLVER SHOOT", _newPos);
                break;

            case "BlasterShoot":
                pm.DecrementHealthPlayer(12);
                collision.gameObject.SetActive(false);
                _newPos = new Vector2(transform.position.x, transform.position.y + 18f);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("BLASTER SHOOT", _newPos);
                break;

            case "Sy":
                pm.DecrementHealthPlayer(13);
                _newPos = new Vector2(transform.position.x, transform.position.y + 18f);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("SY KICK", _newPos);
                sm.PlaySounds(_soundKickWithWeaponsCol);
                break;

            case "Box":
                pm.DecrementHealthPlayer(12);
                _newPos = new Vector2(transform.position.x, transform.position.y + 18f);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("BOX KICK", _newPos);
                sm.PlaySounds(_soundKick);
                break;

            case "Stone":
                // Stone, Circular and Picks run the flash and blood steps inline without any text.
                // Their damage, 5, 5 and 3, matches what they deal to enemies.
                pm.DecrementHealthPlayer(5);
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
                pm.DecrementHealthPlayer(5);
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
                pm.DecrementHealthPlayer(3);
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
                pm.DecrementHealthPlayer(10);
                // Zipper is also deactivated on contact and plays no clip.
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

            default:
                break;
        }
    }

    // use when player collider clash with enemies body
    void Update()
    {
        // The fade lasts about one second whatever the frame rate, because it counts real frame
        // time. Color.Lerp clamps t to 0..1, so a value just below zero still gives
        // _colorStickmanPart.
        if (_colorLerp > 0)
        {
            _colorLerp -= Time.deltaTime;
        }
        sr.color = Color.Lerp(_colorStickmanPart, Color.red, _colorLerp);
    }


    // Add New Bloods and Cool Text
    // _posText needs for changes Kick-Text Pos, 'cause without him 2 effects are falling in one pos
    void KickTextAndEffectsBloods(string _namekick, Vector2 _posText)
    {
        // Resets a static timer that is shared by every part, on every hit.
        GameManager._time = 0f;
        sr.color = Color.red;
        _colorLerp = 1f;

        // The text is placed at _newPos, so callers must assign it first. Otherwise the text
        // appears wherever the previous hit put it.
        _kickUiText.ShowKickText(_namekick, _newPos);
        gm.Blood.transform.position = transform.position;

        // Play is only called when the system is idle. A burst already running keeps going from
        // the new position instead of restarting.
        if (!ps.isPlaying)
        {
            ps.Play();
        }
    }

    /// <summary>
    /// Sets the renderer color directly. Because sr is assigned in Start, calling this earlier
    /// throws, and since Update assigns sr.color every frame, the color given here lasts only until
    /// the next Update.
    /// </summary>
    public void InsertSpriteRenderer(Color _color)
    {
        sr.color = _color;
    }
}
