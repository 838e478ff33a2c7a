/*
 * Handles 2D collisions on a player's head part. It recognizes the body part's weapon, projectile
 * and hazard tags plus HeadEnemy and HeadPlayer2. Each hit removes health from the parent
 * PlayerManager, turns the sprite red, moves the GameManager's shared blood particle system here
 * and starts it if idle. Most hits also play a SoundManager clip and show hit text. Start resolves
 * the scene references, OnCollisionEnter2D maps tags to damage, text and clip,
 * KickTextAndEffectsBloods does the common work, and Update eases the color back to
 * _colorStickmanPart.
 */
using UnityEngine;

public class DopHeadPlayer : MonoBehaviour
{
    SoundManager sm;
    GameManager gm;
    PlayerManager pm;
    SpriteRenderer sr;
    /// <summary>
    /// Red-to-rest blend weight. Hits set it to 1 and Update lowers it by elapsed seconds until it
    /// reaches 0.
    /// </summary>
    float _colorLerp;
    ParticleSystem ps;
    /// <summary>
    /// Position for the hit text. Each case writes it right before KickTextAndEffectsBloods reads
    /// it.
    /// </summary>
    Vector2 _newPos;
    public KickUiText _kickUiText;

    /// <summary>
    /// Color the head returns to after a hit. Start forces it to white whatever the Inspector
    /// holds.
    /// </summary>
    public Color _colorStickmanPart;

    /// <summary>
    /// _soundKick is used for bare hits and box hits. The weapon clips split between the Col and
    /// Tup sounds per tag below.
    /// </summary>
    public AudioClip _soundKick;
    public AudioClip _soundKickWithWeaponsCol;
    public AudioClip _soundKickWithWeaponsTup;
    // Use this for initialization
    void Start()
    {
        // Both lookups are by exact object name. If the object is absent, Find yields null and
        // GetComponent throws before any collision can be handled.
        sm = GameObject.Find("SoundManager").GetComponent<SoundManager>();

        // Health is taken from the PlayerManager found on this object or its closest ancestor, the
        // same pool its sibling parts use if they share that parent.
        pm = GetComponentInParent<PlayerManager>();

        sr = GetComponent<SpriteRenderer>();

        gm = GameObject.Find("GameManager").GetComponent<GameManager>();

        // The blood effect is a single system owned by GameManager, so the head and body parts
        // move the same instance around.
        ps = gm.Blood.GetComponent<ParticleSystem>();
        _colorStickmanPart = Color.white;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {

        // Matches on the other object's tag. Tags with no case reach default and change nothing.
        switch (collision.gameObject.tag)
        {
            case "HeadEnemy":
                // Head damage for bare attacks is head 17, arm 15 and leg 20. The body takes only
                // 5 and 10 for arms and legs and has no head case.
                pm.DecrementHealthPlayer(17);
                // Hit text goes 18 units above the head, rotated about it by the head's rotation.
                // For example, (0, 4) gives (0, 22).
                _newPos = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + 18);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("HEAD BOUNCE", _newPos);
                sm.PlaySounds(_soundKick);
                break;

            case "ArmEnemy":
                pm.DecrementHealthPlayer(15);
                _newPos = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + 18);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("HEAD PUNCH", _newPos);
                sm.PlaySounds(_soundKick);
                break;

            case "LegEnemy":
                pm.DecrementHealthPlayer(20);
                _newPos = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + 18);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("HEAD KICK", _newPos);
                sm.PlaySounds(_soundKick);
                break;

            //точки для харкоданых игроков
            case "HeadPlayer2":
                // Hardcoded Player2 tags mirror the enemy tags above with identical damage, text
                // and clip.
                pm.DecrementHealthPlayer(17);
                _newPos = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + 18);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("HEAD BOUNCE", _newPos);
                sm.PlaySounds(_soundKick);
                break;
            case "ArmPlayer2":
                pm.DecrementHealthPlayer(15);
                _newPos = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + 18);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("HEAD PUNCH", _newPos);
                sm.PlaySounds(_soundKick);
                break;

            case "LegPlayer2":
                pm.DecrementHealthPlayer(20);
                _newPos = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + 18);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("HEAD KICK", _newPos);
                sm.PlaySounds(_soundKick);
                break;
            // точки для инетрактивного режима
            case "KatanaOtherPlayer":
                    // Each weapon costs the head 5 more than the body: katana 20, sword and
                    // truncheon 19, hammer 18 and lightsaber 21.
                    pm.DecrementHealthPlayer(20);
                    _newPos = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + 18);
                    _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                    KickTextAndEffectsBloods("KATANA KICK", _newPos);
                    sm.PlaySounds(_soundKickWithWeaponsCol);
                break;

            case "SwordOtherPlayer":
                    pm.DecrementHealthPlayer(19);
                    _newPos = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + 18);
                    _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                    KickTextAndEffectsBloods("SWORD KICK", _newPos);
                    sm.PlaySounds(_soundKickWithWeaponsCol);
                break;

            case "HammerOtherPlayer":
                    // Hammer and truncheon use the Tup clip, while katana, sword and lightsaber
                    // use the Col clip.
                    pm.DecrementHealthPlayer(18);
                    _newPos = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + 18);
                    _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                    KickTextAndEffectsBloods("HAMMER KICK", _newPos);
                    sm.PlaySounds(_soundKickWithWeaponsTup);
                break;
            case "TruncheonOtherPlayer":
                    pm.DecrementHealthPlayer(19);
                    _newPos = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + 18);
                    _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                    KickTextAndEffectsBloods("TRUNCHEON KICK", _newPos);
                    sm.PlaySounds(_soundKickWithWeaponsTup);
                break;

            case "LightsaberOtherPlayer":
                    pm.DecrementHealthPlayer(21);
                    _newPos = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + 18);
                    _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                    KickTextAndEffectsBloods("LIGHTSABER KICK", _newPos);
                    sm.PlaySounds(_soundKickWithWeaponsCol);
                break;

            case "RevolverShootOthPl":
                pm.DecrementHealthPlayer(18);
                // The projectile object is switched off on contact so it vanishes after one hit.
                // Revolver and blaster hits play no clip.
                collision.gameObject.SetActive(false);
                _newPos = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + 18);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("REVOLVER SHOOT", _newPos);
                break;
            case "BlasterShootOP":
                // The blaster costs the head 17, against 12 on the body.
                pm.DecrementHealthPlayer(17);
                collision.gameObject.SetActive(false);
                _newPos = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + 18);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("BLASTER SHOOT", _newPos);
                break;
            case "SyOP":
                // Sy and box hits cost the head 18 and 17, each 5 more than on the body.
                pm.DecrementHealthPlayer(18);
                _newPos = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + 18);
                _newPos = transform.position + transform.TransformDirection(_newPos - (Vector2)transform.position);
                KickTextAndEffectsBloods("SY KICK", _newPos);
                sm.PlaySounds(_soundKickWithWeaponsCol);
                break;
            case "BoxOP":
                pm.DecrementHealthPlayer(17);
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
                    // Start only when idle. A running system is just repositioned onto the head.
                    if (!ps.isPlaying)
                    {
                        ps.Play();
                    }
                // On the head a Stone hit plays no clip, whereas the body plays the Tup clip.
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
                // The Zipper object is deactivated on contact. On the head it plays the Tup clip,
                // while the body plays none.
                collision.gameObject.SetActive(false);
                GameManager._time = 0;
                sr.color = Color.red;
                _colorLerp = 1f;
                gm.Blood.transform.position = transform.position;
                if (!ps.isPlaying)
                {
                    ps.Play();
                }
                sm.PlaySounds(_soundKickWithWeaponsTup);
                break;

               
                
                    // Untagged and unlisted colliders are ignored.
                    default:
                break;
        }

    }

    void Update()
    {
        // The weight can overshoot slightly below 0. Color.Lerp clamps t to 0..1, so the result is
        // exactly the resting color.
        if (_colorLerp > 0)
        {
            _colorLerp -= Time.deltaTime;
        }
        // Reassigns the color every frame. For example, half a second after a hit the weight is
        // 0.5, halfway between the resting color and red.
        sr.color = Color.Lerp(_colorStickmanPart, Color.red, _colorLerp);
    }

    void KickTextAndEffectsBloods(string _namekick, Vector2 _posText)
    {
        // Zeroes the static GameManager._time, which is shared by all parts and any other code
        // reading it.
        GameManager._time = 0;
        sr.color = Color.red;
        // Setting the weight to 1 restarts the fade even if an earlier hit was still fading.
        _colorLerp = 1f;
        // Uses the _newPos field for placement, so callers must assign it first.
        _kickUiText.ShowKickText(_namekick, _newPos);
        gm.Blood.transform.position = transform.position;
        if (!ps.isPlaying)
        {
            ps.Play();
        }
    }

    /// <summary>
    /// Any color applied here is replaced on the next Update by the lerp between _colorStickmanPart
    /// and red.
    /// </summary>
    public void InsertSpriteRenderer(Color _color)
    {
        sr.color = _color;
    }
}
