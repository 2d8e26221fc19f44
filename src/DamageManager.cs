/*
 * Tracks an enemy's hit points and mirrors them on a child health slider, tinting its second Image
 * red below 20% and hiding the slider at zero. The one-argument ApplyDamage also updates the UI
 * text and has Enemy check for death, while AfterDead adds Score to a ScoreManager if one exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamageManager : MonoBehaviour
{
    [HideInInspector]
    public Slider healthSlider;
	public int hp = 100;
	public int Score = 10;
	public GameObject deadbody;
	public AudioClip[] hitsound;
    int maxHP = 0;
	float distancedamage = 0;
	void Start(){
        maxHP = hp;
        healthSlider = GetComponentInChildren<Slider>();
        healthSlider.maxValue = hp;
        healthSlider.value = hp;
	}
	void Update(){}
	public void ApplyDamage(int damage){
		print ("ApplyDamage");
		if(hp>0){
			hp-=damage;
            healthSlider.value = hp;
            // The float cast avoids integer division: hp 19 of maxHP 100 gives 0.19, which turns
            // the bar red.
            if ((float)hp / maxHP < 0.2f)
            {
                healthSlider.GetComponentsInChildren<Image>()[1].color = new Color(255, 0, 0);
            }
			if(hp<=0){
                healthSlider.gameObject.SetActive(false);
                FindObjectOfType<raycastfire>().BloodImpact();
            }
            ZombieUIManager.instance.enemyHealth.text = "" + hp;
            GetComponent<Enemy>().GotHit();
		}
	}
	public void ApplyDamage(int damage,Vector3 velosity,float distance,int suffix){
		if(hp<=0)return;//not receive damage again when dead
		distancedamage = distance;
		hp-=damage;
	}
	public void AfterDead(){
		ScoreManager objScoreManager = FindObjectOfType<ScoreManager>();
		if(objScoreManager){
			objScoreManager.AddScore(Score, distancedamage);
		}
	}
}
