using UnityEngine;
using Assets.Scripts;

public class Bullet : MonoBehaviour
{
    public string tagToHit; //stores name of bullets enemies tag

    public int damage; //A public variable that can be set in Unity's GUI

    public AudioClip hit;
    public AudioClip shoot;

    public Wall wall;

    AudioSource audSrc;

    float rot;
    void Start()
    {
        // Fallback lifetime so a bullet that never hits anything is removed after five seconds.
        Destroy(gameObject, 5f);
        audSrc = this.gameObject.AddComponent<AudioSource>();
        audSrc.PlayOneShot(shoot);

        // Random start angle so spinning snowman-targeting bullets don't all look alike.
        rot = Random.Range(0, 359);
    }
    void Update()
    {
        if (tagToHit == "Snowman")
        {
            rot += Time.deltaTime * 300;
            transform.eulerAngles = new Vector3(0, 0, rot);
        }
    }
    void OnTriggerEnter2D (Collider2D other) //when something with a collider enters the bullets collider area
    {
        // Yeti shots extend the wall instead of damaging, so this check must come before the tag
        // match.
        if (tagToHit == "Yeti" && other.tag == "Wall") //if hit wall with yeti bullet
        {

            var dir = this.GetComponent<Rigidbody2D>().velocity; //bullet velocity vector

            Vector2 wallPos = other.transform.position; //position of hit wall
            Vector2 wallScale = other.transform.localScale; //scale of hit wall

            // The new tile is placed one step back along the travel direction, two scale units
            // from the hit wall; the other axis snaps to the bullet's position.
            if(dir.x < 0) //yeti is to the right of the hit wall
            {
                wallPos.x += wallScale.x * 2; //wall is to the right of wall
                wallPos.y = this.transform.position.y; //same y value to stay at center of tile
            }
            else if(dir.x > 0) //yeti is to the left of the hit wall
            {
                wallPos.x -= wallScale.x * 2; //wall is to the left of wall
                wallPos.y = this.transform.position.y; //same y value to stay at center of tile
            }
            else if(dir.y < 0) //yeti is above the hit wall
            {
                wallPos.y += wallScale.y * 2; //wall is above wall
                wallPos.x = this.transform.position.x; //same x value to stay at center of tile
            }
            else if(dir.y > 0) //yeti is below the hit wall
            {
                wallPos.y -= wallScale.y * 2; //wall is below wall
                wallPos.x = this.transform.position.x; //same x value to stay at center of tile
            }

            // If velocity is zero, no branch runs and the tile spawns on top of the hit wall.
            Instantiate(wall, wallPos, Quaternion.identity); //wall instantiates at new position with no angle

            Destroy(this.transform.GetChild(0).gameObject); //destroy light
            Destroy(this.GetComponent<Rigidbody2D>()); //destroy physics
            // The object, sprite and audio stay until the five-second timer, so the hit sound can
            // finish playing.
            Destroy(this); //destroy script

        }
        else if (other.CompareTag(tagToHit))
        {
            PlayerHealth enemy = other.GetComponent<PlayerHealth>();
            enemy.AdjustHealth(-damage); //decreases enemies health
            audSrc.PlayOneShot(hit);

            if(enemy is YetiHealth)
            {
                ((YetiHealth)enemy).Flash();
            }
            Destroy(this.transform.GetChild(0).gameObject); //destroy light
            Destroy(this.GetComponent<Rigidbody2D>()); //destroy physics
            Destroy(this); //destroy script
        }
    }

}
