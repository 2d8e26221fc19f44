/*
 * Moves a NavMeshAgent zombie toward the player and switches the animator's animState between
 * chase, attack and death. Start sets speed, animation states and a start delay by zombie type,
 * and ChasePlayer waits that delay before the first pursuit. Update handles attack range each
 * frame. DamageManager calls GotHit, which runs Dead once hp is zero or below; Dead updates the
 * WaveSystem counters and destroys the zombie after five seconds.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(DamageManager))]
[RequireComponent(typeof(CharacterController))]
public class Enemy : MonoBehaviour {
	[HideInInspector]
	public GameObject Player;
	public AudioClip[] footstepSound;
	public Vector3 targetPosition;
	public bool pilotBoss;
	public bool bruteBoss;
	public bool walkingZombie;
	public bool runningZombie; 
	public int timethink;

    /// <summary>
    /// Set on entering attack range so the attack state and the stop are issued once, not every
    /// frame.
    /// </summary>
    bool attacking = false;

    CharacterController characterController;
    UnityEngine.AI.NavMeshAgent agent;
    public Animator animator;
	bool isGrounded;
	public float DistanceToGround = 0.1f;
	float runSpeed = 1.7f;
    float initialWaitTime = 2.3f;
	int firstAnim = 8;
    int chaseAnim = 7;
    int attackAnim = 3;
	int hitAnim = 6;
	[HideInInspector]
	public int dieAnimState = 5;
    bool walking = false;

    void Start() {
		if(Player == null) {
			Player = FindObjectOfType<playercontroller>().gameObject;
		}

		agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
		characterController = GetComponent<CharacterController>();

		if(GetComponent<AudioSource>()){
			GetComponent<AudioSource>().Play();
		}
		
		// runningZombie wins if both flags are set. With neither, the field defaults apply, and
		// they differ from the running case only in speed 1.7 and chase state 7.
		if(runningZombie){
			runSpeed = 1.8f; 
			firstAnim = 8;
			chaseAnim = 8;
			attackAnim = 3;
			initialWaitTime = 2.3f;
			dieAnimState = 5;
		}else if(walkingZombie){
			runSpeed = 0.9f; 
			firstAnim = 0;
			chaseAnim = 0;
			attackAnim = 3;
			initialWaitTime = 1.3f;
			dieAnimState = 5;
		}
        
		agent.speed = runSpeed;

		animator = GetComponentInChildren<Animator>();
		StartCoroutine(ChasePlayer());
	}
	
	void Update() {
       // Within 1.5 units, non-brute enemies stop and attack; a brute does so within 4, below. The
       // attacking flag makes this run once per approach, and walking is set so that leaving range
       // restarts the chase.
       if (Vector3.Distance(transform.position, Player.transform.position) < 1.5f && !bruteBoss) {
			transform.LookAt(Player.transform);
            if (!attacking)
            {
                animator.SetInteger("animState", attackAnim);
                agent.destination = transform.position;
                attacking = true;
                walking = true;
            }
        }
        else if (walking == true && (!bruteBoss || Vector3.Distance(transform.position, Player.transform.position) >= 4.0f))
        {
            attacking = false;
            agent.destination = Player.transform.position;
            animator.SetInteger("animState", chaseAnim);
            walking = false;
        }

        if (Vector3.Distance(transform.position, Player.transform.position) < 4.0f && bruteBoss)
        {
            transform.LookAt(Player.transform);
            if (!attacking)
            {
                animator.SetInteger("animState", attackAnim);
                agent.destination = transform.position;
                attacking = true;
                walking = true;
            }
        }
	}

	/// <summary>
	/// The destination is set only here and when Update resumes the chase, so the agent heads for
	/// where the player was at that moment, not where the player moves.
	/// </summary>
	IEnumerator ChasePlayer(){
		yield return new WaitForSeconds(initialWaitTime);
		agent.SetDestination(Player.transform.position);
		animator.SetInteger("animState", chaseAnim);
	}

    public void GotHit() {
        // ApplyDamage calls this only while hp was positive before the hit, so this path reaches
        // Dead once per zombie.
        if (GetComponent<DamageManager>().hp <= 0) {
            Dead();
        }
    }

	public void Dead(){
        StopAllCoroutines();
        // Decrementing first lets the last zombie see zero. With num_zombies_first_wave 5 and all
        // 5 spawned, the fifth death advances the wave or, on the last wave, shows mission
        // complete.
        WaveSystem.instance.zombies_in_scene -= 1; 
        if (WaveSystem.instance.zombies_spawned == WaveSystem.instance.num_zombies_first_wave && !WaveSystem.instance.all_spawned && WaveSystem.instance.zombies_in_scene == 0)
        {
            if (WaveSystem.instance.curr_wave < WaveSystem.instance.num_Waves) {
                WaveSystem.instance.currentWaveZombiesSpawned();
            }
            else
            {
                //display mission complete
                StartCoroutine(ZombieUIManager.instance.MissionComplete());
                print("level complete");
            }
            
        }
        agent.speed = 0; 
        // No more Update calls, so the death animation and the stopped agent stay for the five seconds.
        enabled = false;
		animator.SetInteger("animState",dieAnimState);
		Destroy(gameObject,5);		
	}

	//Zombie Grounding
	public bool GroundChecking()
	{
		// With no Collider this returns false. Otherwise the controller's flag counts, or a
		// downward ray from the collider centre of DistanceToGround plus 0.1, which is 0.2 by
		// default.
		if(GetComponent<Collider>()){
			if(characterController.isGrounded)return true;
			RaycastHit hit;
			if(Physics.Raycast (GetComponent<Collider>().bounds.center, -Vector3.up, out hit,DistanceToGround+0.1f)) {
				return true;
			}
		}
		return false;
	}


}
