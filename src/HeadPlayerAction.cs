/*
 * Handles hits to a stick figure's head. Each 2D collision is matched by the other object's tag
 * and subtracts a fixed amount from the parent PlayerManager's health. Limb, weapon and projectile
 * hits then go through KickTextAndEffectsBloods, which shows a label above the head. Hazard hits
 * repeat the same flash and blood steps inline, without a label. Every hit sets the sprite red and
 * _colorLerp to 1, and Update fades it back to _colorStickmanPart over about one second. The blood
 * effect is one particle system owned by GameManager, moved to this head on each hit.
 */
using UnityEngine;

public class HeadPlayerAction : MonoBehaviour {

	private SoundManager sm;
	private GameManager gm;
	private PlayerManager pm;
	private SpriteRenderer sr;
	private float _colorLerp;
	private ParticleSystem ps;
	private Vector2 _newPos;
	public KickUiText _kickUiText;
	/// <summary>
	/// Base color the hit flash fades back to; Start sets white, and other code may overwrite it,
	/// as ColorControl does.
	/// </summary>
	public Color _colorStickmanPart;
	public AudioClip _soundKick;
	public AudioClip _soundKickWithWeaponsCol;
	public AudioClip _soundKickWithWeaponsTup;

	// Use this for initialization
	void Start () {
		// References are found by object name and by the parent hierarchy. A scene lacking objects
		// named SoundManager or GameManager, or a PlayerManager above this head, throws here or on
		// the first hit.
		sm = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		pm = GetComponentInParent<PlayerManager>();
		sr = GetComponent<SpriteRenderer>();
		gm = GameObject.Find("GameManager").GetComponent<GameManager>();
		ps = gm.Blood.GetComponent<ParticleSystem>();
		_colorStickmanPart = Color.white;
	}

	void OnCollisionEnter2D(Collision2D collision){
		// Tags not listed fall through with no effect. Damage ranges from 3 for Picks to 21 for
		// Lightsaber, and enemy and player limb tags deal the same amounts.
		switch (collision.gameObject.tag) {
		case "HeadEnemy":
			pm.DecrementHealthPlayer(17);
			// Label position: take a point 18 units above the head in world Y, then rotate its
			// offset from the head by the head's orientation, so the label sits along the head's
			// own up axis. Tilted 90 degrees counterclockwise, the offset becomes (-18, 0).
			_newPos = new Vector2(gameObject.transform.position.x,gameObject.transform.position.y + 18);
			_newPos = transform.position + transform.TransformDirection (_newPos - (Vector2)transform.position);
			KickTextAndEffectsBloods("HEAD BOUNCE",_newPos);
			sm.PlaySounds (_soundKick);
			break;
		case "ArmEnemy":
			pm.DecrementHealthPlayer(15);
			_newPos = new Vector2(gameObject.transform.position.x,gameObject.transform.position.y + 18);
			_newPos = transform.position + transform.TransformDirection (_newPos - (Vector2)transform.position);
			KickTextAndEffectsBloods("HEAD PUNCH",_newPos);
			sm.PlaySounds (_soundKick);
			break;
		case "LegEnemy":
			pm.DecrementHealthPlayer(20);
			_newPos = new Vector2(gameObject.transform.position.x,gameObject.transform.position.y + 18);
			_newPos = transform.position + transform.TransformDirection (_newPos - (Vector2)transform.position);
			KickTextAndEffectsBloods("HEAD KICK",_newPos);
			sm.PlaySounds (_soundKick);
			break;
		case "HeadPlayer":
			pm.DecrementHealthPlayer(17);
			_newPos = new Vector2(gameObject.transform.position.x,gameObject.transform.position.y + 18);
			_newPos = transform.position + transform.TransformDirection (_newPos - (Vector2)transform.position);
			KickTextAndEffectsBloods("HEAD BOUNCE",_newPos);
			sm.PlaySounds (_soundKick);
			break;
		case "ArmPlayer":
			pm.DecrementHealthPlayer(15);
			_newPos = new Vector2(gameObject.transform.position.x,gameObject.transform.position.y + 18);
			_newPos = transform.position + transform.TransformDirection (_newPos - (Vector2)transform.position);
			KickTextAndEffectsBloods("HEAD PUNCH",_newPos);
			sm.PlaySounds (_soundKick);
			break;
		case "LegPlayer":
			pm.DecrementHealthPlayer(20);
			_newPos = new Vector2(gameObject.transform.position.x,gameObject.transform.position.y + 18);
			_newPos = transform.position + transform.TransformDirection (_newPos - (Vector2)transform.position);
			KickTextAndEffectsBloods("HEAD KICK",_newPos);
			sm.PlaySounds (_soundKick);
			break;
		case "Katana":
			pm.DecrementHealthPlayer(20);
			_newPos = new Vector2(gameObject.transform.position.x,gameObject.transform.position.y + 18);
			_newPos = transform.position + transform.TransformDirection (_newPos - (Vector2)transform.position);
			KickTextAndEffectsBloods("KATANA KICK",_newPos);
			sm.PlaySounds (_soundKickWithWeaponsCol);
			break;
		case "Sword":
			pm.DecrementHealthPlayer(19);
			_newPos = new Vector2(gameObject.transform.position.x,gameObject.transform.position.y + 18);
			_newPos = transform.position + transform.TransformDirection (_newPos - (Vector2)transform.position);
			KickTextAndEffectsBloods("SWORD KICK",_newPos);
			sm.PlaySounds (_soundKickWithWeaponsCol);
			break;
		case "Hammer":
			pm.DecrementHealthPlayer(18);
			_newPos = new Vector2(gameObject.transform.position.x,gameObject.transform.position.y + 18);
			_newPos = transform.position + transform.TransformDirection (_newPos - (Vector2)transform.position);
			KickTextAndEffectsBloods("HAMMER KICK",_newPos);
			sm.PlaySounds (_soundKickWithWeaponsTup);
			break;
		case "Truncheon":
			pm.DecrementHealthPlayer(19);
			_newPos = new Vector2(gameObject.transform.position.x,gameObject.transform.position.y + 18);
			_newPos = transform.position + transform.TransformDirection (_newPos - (Vector2)transform.position);
			KickTextAndEffectsBloods("TRUNCHEON KICK",_newPos);
			sm.PlaySounds (_soundKickWithWeaponsTup);
			break;
		case "Lightsaber":
			pm.DecrementHealthPlayer(21);
			_newPos = new Vector2(gameObject.transform.position.x,gameObject.transform.position.y + 18);
			_newPos = transform.position + transform.TransformDirection (_newPos - (Vector2)transform.position);
			KickTextAndEffectsBloods("LIGHTSABER KICK",_newPos);
			sm.PlaySounds (_soundKickWithWeaponsCol);
			break;
		case "RevolverShoot":
			pm.DecrementHealthPlayer(18);
			// The projectile is deactivated on contact so it disappears after one hit; these
			// projectile cases play no sound.
			collision.gameObject.SetActive (false);
			_newPos = new Vector2(gameObject.transform.position.x,gameObject.transform.position.y + 18);
			_newPos = transform.position + transform.TransformDirection (_newPos - (Vector2)transform.position);
			KickTextAndEffectsBloods("REVOLVER SHOOT",_newPos);
			break;
		case "BlasterShoot":
			pm.DecrementHealthPlayer(17);
			collision.gameObject.SetActive (false);
			_newPos = new Vector2(gameObject.transform.position.x,gameObject.transform.position.y + 18);
			_newPos = transform.position + transform.TransformDirection (_newPos - (Vector2)transform.position);
			KickTextAndEffectsBloods("BLASTER SHOOT",_newPos);
			break;
		case "Sy":
			pm.DecrementHealthPlayer(18);
			_newPos = new Vector2(gameObject.transform.position.x,gameObject.transform.position.y + 18);
			_newPos = transform.position + transform.TransformDirection (_newPos - (Vector2)transform.position);
			KickTextAndEffectsBloods("SY KICK",_newPos);
			sm.PlaySounds (_soundKickWithWeaponsCol);
			break;
		case "Box":
			pm.DecrementHealthPlayer(17);
			_newPos = new Vector2(gameObject.transform.position.x,gameObject.transform.position.y + 18);
			_newPos = transform.position + transform.TransformDirection (_newPos - (Vector2)transform.position);
			KickTextAndEffectsBloods("BOX KICK",_newPos);
			sm.PlaySounds (_soundKick);
			break;
		case "Stone":
			// Hazard hits skip the label and run the flash and blood steps directly; like the
			// labelled path, they reset GameManager._time.
			pm.DecrementHealthPlayer(5);
			GameManager._time = 0;
			sr.color = Color.red;
			_colorLerp = 1;
			gm.Blood.transform.position = transform.position;
			if (!ps.isPlaying) {
				ps.Play ();
			}
			sm.PlaySounds (_soundKickWithWeaponsTup);
			break;
		case "Circular":
			pm.DecrementHealthPlayer(5);
			GameManager._time = 0;
			sr.color = Color.red;
			_colorLerp = 1;
			gm.Blood.transform.position = transform.position;
			if (!ps.isPlaying) {
				ps.Play ();
			}
			sm.PlaySounds (_soundKickWithWeaponsCol);
			break;
		case "Picks":
			pm.DecrementHealthPlayer(3);
			GameManager._time = 0;
			sr.color = Color.red;
			_colorLerp = 1;
			gm.Blood.transform.position = transform.position;
			if (!ps.isPlaying) {
				ps.Play ();
			}
			sm.PlaySounds (_soundKickWithWeaponsCol);
			break;
		case "Zipper":
			pm.DecrementHealthPlayer(10);
			// The Zipper object is deactivated on contact, and no sound plays for it.
			collision.gameObject.SetActive (false);
			GameManager._time = 0;
			sr.color = Color.red;
			_colorLerp = 1;
			gm.Blood.transform.position = transform.position;
			if (!ps.isPlaying) {
				ps.Play ();
			}
			break;
		}
	}

	void Update () {
		// Counts the flash down at one unit per second; it can dip slightly below 0, which
		// Color.Lerp clamps, leaving the base color.
		if (_colorLerp > 0) {
			_colorLerp -= Time.deltaTime;		
		}
		// Runs every frame, so any color set directly on sr is replaced by this blend on the next
		// Update.
		sr.color = Color.Lerp (_colorStickmanPart, Color.red, _colorLerp);
	}

	void KickTextAndEffectsBloods(string _namekick,Vector2 _posText){
		// Resets the shared static timer on GameManager and starts the flash at full red.
		GameManager._time = 0;
		sr.color = Color.red;
		_colorLerp = 1;
		// The label is placed at _newPos, which each caller sets just before calling, so it
		// matches the argument passed in.
		_kickUiText.ShowKickText (_namekick,_newPos);
		gm.Blood.transform.position = transform.position;
		// Play is called only when the effect is not already playing, so a hit during an effect
		// moves the emitter without restarting it.
		if (!ps.isPlaying) {
			ps.Play ();
		}
	}
	/// <summary>
	/// Sets the sprite color at once; Update overwrites it each frame with the blend toward
	/// _colorStickmanPart.
	/// </summary>
	public void InsertSpriteRenderer(Color _color){
		sr.color = _color;
	}
}
