/*
 * A floating score label. Setup scales it by score and aims it away from a point. Update moves it
 * at 0.7 units per second, lets its direction wander in X and Z, shrinks it in the last 0.5 s and
 * destroys it 1.4 s after Start. Setup is called right after instantiation, before Start, so
 * Start's saved scale already includes Setup's enlargement.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScorePopper : MonoBehaviour
{
    private float lifeTime;
    private Vector3 originScale;
    private Vector3 direction;
    
	void Start ()
    {
        lifeTime = 1.4f;
        originScale = transform.localScale;
    }
	
	void Update ()
    {
        lifeTime -= Time.deltaTime;
        
        if(lifeTime < 0.5f)
        {
            // The factor is 1-(1-lifeTime)^2: 0.75 at lifeTime 0.5, 0.51 at 0.3 and 0 at 0.
            transform.localScale = originScale * ( 1-Mathf.Pow(1f - lifeTime, 2));
        }
        
        if(lifeTime <= 0)
        {
            Destroy(gameObject);
        }
        
        transform.position +=   direction * Time.deltaTime * 0.7f;
        
        // Small random nudges in X and Z are renormalised, so the speed stays fixed while the
        // heading drifts.
        direction += new Vector3(Random.value-0.5f, 0, Random.value-0.5f) * Time.deltaTime * 2f;
        direction.Normalize();
	}
    
    public void Setup(int score, Vector3 originPoint)
    {
        // set size depending on score
        if(score > 1999)
        {
            transform.localScale *= 1.6f;
        }
        else if(score > 999)
        {
            transform.localScale *= 1.3f;
        }
        
        direction = transform.position - originPoint;
        direction.Normalize();
        
        Text text = GetComponentInChildren<Text>();
        text.text = score.ToString();
    }
}
