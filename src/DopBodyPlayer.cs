/*
 * Reacts to 2D collisions on a player's body part. Each listed tag on the other object takes a
 * fixed amount of health through the parent PlayerManager, flashes the sprite red, moves the
 * GameManager's blood particle system onto the part and starts it. Most hits also play a clip
 * through SoundManager and show hit text. Start caches the scene objects, OnCollisionEnter2D picks
 * damage, text and clip by tag, and KickTextAndEffectsBloods applies the shared effects. Update
 * then fades the red back to _colorStickmanPart over about one second.
 */
using UnityEngine;

public class DopBodyPlayer : MonoBehaviour
{
    SoundManager sm;
    PlayerManager pm;
    SpriteRenderer sr;
    /// <summary>
    /// Fade weight, counted down in seconds by Update. It is 1 right after a hit (full red), and 0
    /// or less shows _colorStickmanPart.
    /// </summary>
    float _colorLerp;
    GameManager gm;
    ParticleSystem ps;
    /// <summary>
    /// Where the hit text goes. Each hit case sets it just before calling KickTextAndEffectsBloods,
    /// which reads this field.
    /// </summary>
    Vector2 _newPos;
    public KickUiText _kickUiText;

    /// <summary>
    /// Resting color that the red fades back to. Start overwrites any Inspector value with white.
    /// </summary>
    public Color _colorStickmanPart;

    /// <summary>
    /// _soundKick is used for arm, leg and box hits. The two weapon clips below are chosen per tag
    /// in OnCollisionEnter2D.
    /// </summary>
    public AudioClip _soundKick;
    public AudioClip _soundKickWithWeaponsCol;
    public AudioClip _soundKickWithWeaponsTup;

    // Use this for initialization
    void Start () 
    {
        // The scene needs objects named exactly "SoundManager" and "GameManager". If either is
        // missing, Find returns null and the GetComponent call throws.
        sm = GameObject.Find("SoundManager").GetComponent<SoundManager>();

        // Damage goes to the PlayerManager on this object or its nearest ancestor that has one, so
        // parts under the same PlayerManager share its health.
        pm = GetComponentInParent<PlayerManager>();

        sr = GetComponent<SpriteRenderer>();

        gm = GameObject.Find("GameManager").GetComponent<GameManager>();

        // One blood system from GameManager serves every part, and each hit moves it to the struck
        // part.
        ps = gm.Blood.GetComponent<ParticleSystem>();

        _colorStickmanPart = Color.white;

    }
	
	void OnCollisionEnter2D(Collision2D collision)
    {
       // The tag is read from the other collider's GameObject, not from this part.
       switch (collision.gameObject.tag)
        {
            case "ArmEnemy":
                // On the body an arm hit costs 5 health and a leg hit 10, half of what the head
                // takes for the same hits.
                pm.DecrementHealthPlayer(5);
                // Puts the hit text 18 units above the part, then rotates that point about the part
                // by the part's rotation. For example, a part at (2, 5) gives (2, 23), and a 90°
                // turn about z makes that (-16, 5).
                _newPos = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + 18);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("BODY PUNCH", _newPos);
                sm.PlaySounds(_soundKick);
                break;

            case "LegEnemy":
                pm.DecrementHealthPlayer(10);
                _newPos = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + 18);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("BODY KICK", _newPos);
                sm.PlaySounds(_soundKick);
                break;

            //точки для харкоданых игроков
            case "ArmPlayer2":
                // The Player2 tags give the same damage, text and sound as the matching enemy tags
                // above.
                pm.DecrementHealthPlayer(5);
                _newPos = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + 18);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("BODY PUNCH", _newPos);
                sm.PlaySounds(_soundKick);
                break;

            case "LegPlayer2":
                pm.DecrementHealthPlayer(10);
                _newPos = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + 18);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("BODY KICK", _newPos);
                sm.PlaySounds(_soundKick);
                break;
            // точки для инетрактивного режима
            case "KatanaOtherPlayer":
                    // Weapon damage on the body is katana 15, sword and truncheon 14, hammer 13
                    // and lightsaber 16. The head takes 5 more for each.
                    pm.DecrementHealthPlayer(15);
                    _newPos = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + 18);
                    _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                    KickTextAndEffectsBloods("KATANA KICK", _newPos);
                    // Katana, sword, lightsaber and Sy hits use the Col clip, while hammer and
                    // truncheon use the Tup clip.
                    sm.PlaySounds(_soundKickWithWeaponsCol);
                break;

            case "SwordOtherPlayer":
                    pm.DecrementHealthPlayer(14);
                    _newPos = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + 18);
                    _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                    KickTextAndEffectsBloods("SWORD KICK", _newPos);
                    sm.PlaySounds(_soundKickWithWeaponsCol);
                break;

            case "HammerOtherPlayer":
                pm.DecrementHealthPlayer(13);
                _newPos = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + 18);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("HAMMER KICK", _newPos);
                sm.PlaySounds(_soundKickWithWeaponsTup);
                break;
            case "TruncheonOtherPlayer":
                pm.DecrementHealthPlayer(14);
                _newPos = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + 18);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("TRUNCHEON KICK", _newPos);
                sm.PlaySounds(_soundKickWithWeaponsTup);
                break;

            case "LightsaberOtherPlayer":
                pm.DecrementHealthPlayer(16);
                _newPos = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + 18);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("LIGHTSABER KICK", _newPos);
                sm.PlaySounds(_soundKickWithWeaponsCol);
                break;

            case "RevolverShootOthPl":
                pm.DecrementHealthPlayer(13);
                // The projectile is deactivated so it leaves the scene once it strikes. This case
                // and the blaster case play no clip.
                collision.gameObject.SetActive(false);
                _newPos = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + 18);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("REVOLVER SHOOT", _newPos);
                break;
            case "BlasterShootOP":
                pm.DecrementHealthPlayer(12);
                collision.gameObject.SetActive(false);
                _newPos = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + 18);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("BLASTER SHOOT", _newPos);
                break;
            case "SyOP":
                    pm.DecrementHealthPlayer(13);
                    _newPos = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + 18);
                    _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                    KickTextAndEffectsBloods("SY KICK", _newPos);
                    sm.PlaySounds(_soundKickWithWeaponsCol);
                break;
            case "BoxOP":
                    pm.DecrementHealthPlayer(12);
                    _newPos = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + 18);
                    _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                    KickTextAndEffectsBloods("BOX KICK", _newPos);
                    sm.PlaySounds(_soundKick);
                break;
            case "Stone":
                //кровь в кодовой части!
                pm.DecrementHealthPlayer(5);
                GameManager._time = 0;
                sr.color = Color.red;
                _colorLerp = 1f;
                gm.Blood.transform.position = transform.position;
                // The shared system is started only if idle. If it is already playing, it is only
                // moved here, not restarted.
                if (!ps.isPlaying)
                {
                    ps.Play();
                }
                sm.PlaySounds(_soundKickWithWeaponsTup);
                break;
            case "Circular":
                //кровь в кодовой части!
                pm.DecrementHealthPlayer(5);
                GameManager._time = 0;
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
                GameManager._time = 0;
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
                // Zipper deactivates the colliding object, as a projectile does, and plays no clip
                // on the body.
                collision.gameObject.SetActive(false);
                GameManager._time = 0;
                sr.color = Color.red;
                _colorLerp = 1f;
                gm.Blood.transform.position = transform.position;
                if (!ps.isPlaying)
                {
                    ps.Play();
                }
                break;

                
                
                    // Untagged objects and any tag not listed above are ignored.
                    default:
                break;
        }
       
    }

    void Update()
    {
        // Counts down by frame time, so it may end slightly below 0. Color.Lerp clamps that to 0.
        if (_colorLerp > 0)
        {
            _colorLerp -= Time.deltaTime;
        }
        // Runs every frame, so it overwrites any sr.color set elsewhere. For example, 0.25 s after
        // a hit the weight is 0.75, three quarters of the way from the resting color to red.
        sr.color = Color.Lerp(_colorStickmanPart, Color.red, _colorLerp);
    }

    void KickTextAndEffectsBloods(string _namekick, Vector2 _posText)
    {
        // Resets the static GameManager._time on every hit. The value is shared with every other
        // class that touches it.
        GameManager._time = 0;
        // Red is set at once so the hit shows in this frame, before Update's next lerp.
        sr.color = Color.red;
        _colorLerp = 1f;
        // The text is shown at the _newPos field, so callers must set it before calling.
        _kickUiText.ShowKickText(_namekick, _newPos);
        gm.Blood.transform.position = transform.position;
        if (!ps.isPlaying)
        {
            ps.Play();
        }
    }
    /// <summary>
    /// A color set here lasts only until the next Update, which recomputes sr.color from
    /// _colorStickmanPart and _colorLerp.
    /// </summary>
    public void InsertSpriteRenderer(Color _color)
    {
        sr.color = _color;
    }
}
