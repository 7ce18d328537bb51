/*
 * When a collider tagged RockBullet enters this wall's trigger, it strips the bullet's first
 * child, Rigidbody2D and collider, then destroys the wall object.
 */
using UnityEngine;

namespace Assets.Scripts
{
	public class Wall : MonoBehaviour
	{
		// Start is called before the first frame update
		void Start()
		{

		}
		private void OnTriggerEnter2D(Collider2D collision)
		{
            if (collision.tag == "RockBullet")
            {
                print("rock hit wall");
                Destroy(collision.transform.GetChild(0).gameObject);
                Destroy(collision.GetComponent<Rigidbody2D>());
                Destroy(collision);
                Destroy(transform.gameObject);
                Destroy(this);
            }
        }
	}

}
