/*
 * Drives one spawned zombie: Start picks random attack and walk or run clips, Awake points its
 * AIFollow component at the player, and FixedUpdate plays moans, chooses idle, walk or attack
 * animations and deals damage on a step count. Update watches Health, which other code lowers, and
 * on death pays the player's PlayerController Money, spawns the DeadZombie object in its place and
 * destroys this one. AIFollow, PlayerController and ZombieSpawnController are reached by name
 * through late-bound property calls, so their members are checked only at run time.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class ZombieController : MonoBehaviour {
    public GameObject Player;
    public float Health = 100f;
    public int Damage = 5;
    public bool Alive = true;
    public float MinDistance = 6f;
    public GameObject DeadZombie;
    public Moans MoansClips;
    public Anims Animations;

    private RaycastHit hit;
    private RaycastHit hit2;
    private bool moving;
    private bool play = true;
    private bool rot = true;
    private int r = 10;
    private float ran;
    private AnimationClip att;
    private AnimationClip wlk;
    private int attackSteps;
    private float moanTimer;
    private AudioClip moanClip;

    public virtual void Start() {
        if (this.Player == null) {
            this.Player = GameObject.Find("Player");
        }

        // Range with int bounds excludes the upper one, so rd is 0, 1 or 2 and each of the three
        // attack clips is equally likely.
        int rd = UnityEngine.Random.Range(0, 3);
        if (rd >= 0 && rd < 1) {
            this.att = this.Animations.Attack;
        }
        if (rd >= 1 && rd < 2) {
            this.att = this.Animations.AttackSecond;
        }
        if (rd >= 2 && rd < 3) {
            this.att = this.Animations.AttackThird;
        }

        // Zombies whose AIFollow speed is 9 or more get one of two run clips, and slower ones
        // walk. SpawnZombies sets speed right after Instantiate, before Start runs, so spawned
        // zombies see their configured speed here.
        if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", UnityRuntimeServices.GetProperty(this.GetComponent("AIFollow"), "speed"), 9))) {
            int rd2 = UnityEngine.Random.Range(0, 2);
            if (rd2 >= 0 && rd2 < 1) {
                this.wlk = this.Animations.Run;
            }
            if (rd2 >= 1 && rd2 < 2) {
                this.wlk = this.Animations.RunSecond;
            }
        } else {
            this.wlk = this.Animations.Walk;
        }

        animation[this.Animations.Walk.name].speed = 2f;
        animation[this.Animations.Run.name].speed = 1f;
        animation[this.Animations.RunSecond.name].speed = 1f;
    }

    public virtual void Awake() {
        // Runs during Instantiate, before any spawner settings are applied, and fills in the
        // player as the follow target only when none was set.
        if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(this.GetComponent("AIFollow"), "target"), null)) {
            RuntimeServices.SetProperty(this.GetComponent("AIFollow"), "target", GameObject.Find("Player").transform);
        }
    }

    public virtual void Update() {
        // Clearing Alive in this branch keeps the death handling from running a second time.
        if (!(this.Health > 0) && this.Alive) {
            animation.CrossFade(this.Animations.Death.name);
            this.Alive = false;
            audio.Stop();
            // The reward is 20 plus Damage/5 (integer division), plus ten times the spawner's
            // Level, plus a whole number from 0 to 19. For Damage 5 on Level 2 that is 21 + 20 +
            // 0..19, so 41 to 60.
            RuntimeServices.SetProperty(this.Player.GetComponent("PlayerController"), "Money", RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(this.Player.GetComponent("PlayerController"), "Money"), RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", 20 + Mathf.Round(this.Damage / 5 * 100) / 100, RuntimeServices.InvokeBinaryOperator("op_Multiply", UnityRuntimeServices.GetProperty(GameObject.Find("ZombieSpawner").GetComponent("ZombieSpawnController"), "Level"), 10)), Mathf.Round(UnityEngine.Random.Range(0, 20) * 100) / 100)));
			UnityEngine.Object.Instantiate(this.DeadZombie, transform.position, transform.rotation);
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void FixedUpdate() {
		// moanTimer grows by 0.1 to 1 per fixed step, so a moan plays every 200 to 2000 steps.
		if (this.moanTimer >= 200) {
			float rd;
			rd = UnityEngine.Random.Range(0, 6);

			if (rd >= 0 && rd < 1) {
				this.moanClip = this.MoansClips.Moan1;
			}
			if (rd >= 1 && rd < 2) {
				this.moanClip = this.MoansClips.Moan2;
			}
			if (rd >= 2 && rd < 3) {
				this.moanClip = this.MoansClips.Moan3;
			}
			if (rd >= 3 && rd < 4) {
				this.moanClip = this.MoansClips.Moan4;
			}
			if (rd >= 4 && rd < 5) {
				this.moanClip = this.MoansClips.Moan5;
			}
			if (rd >= 5 && rd < 6) {
				this.moanClip = this.MoansClips.Moan6;
			}
			audio.clip = this.moanClip;
			audio.Play();
			this.moanTimer = 0;
		} else {
			this.moanTimer += UnityEngine.Random.Range(0.1f, 1f);
		}

		if (this.Alive) {
			// attackSteps counts attacking steps. Damage lands at 60 if the player is within 6 units,
			// otherwise the count wraps at 65 without a hit.
			if (this.attackSteps >= 65) {
				this.attackSteps = 0;
			}
			if (this.Player != null && Vector3.Distance(this.Player.transform.position, transform.position) <= 6 && this.attackSteps >= 60) {
				this.Player.BroadcastMessage("ApplyDamage", this.Damage);
				this.attackSteps = 0;
			}
			// Having a path counts as moving. Because play is set true on every step, the walk
			// cross-fade below is reissued on each fixed step while moving.
			if (!RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(this.GetComponent("AIFollow"), "path"), null)) {
				this.moving = true;
				this.play = true;
			} else {
				this.moving = false;
				this.play = true;
			}
			float ds = 0;
			if (this.Player != null) {
				ds = Vector3.Distance(transform.position, this.Player.transform.position);
			}
			if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(this.GetComponent("AIFollow"), "path"), null)) {
				animation.CrossFade(this.Animations.Idle.name);
			}

			// Within MinDistance the zombie drops its walk animation and attacks instead, and each
			// attacking step advances attackSteps toward the damage threshold.
			if (this.Player != null && ds <= this.MinDistance) {
				this.moving = false;
				this.play = true;
				this.Attack();
			}
		}

		if (this.moving == true && this.play == true) {
			animation.CrossFade(this.wlk.name);
			this.play = false;
		}
    }

    public virtual void Attack() {
        animation.CrossFade(this.att.name);
        this.attackSteps += 1;
    }
}
