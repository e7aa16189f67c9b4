using UnityEngine;

public class text : MonoBehaviour
{
    Rigidbody2D myRigidbody;

    int num = 0;
    // Start is called before the first frame update
    void Start()
    {
        myRigidbody = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // Vertical velocity is zeroed every frame.
        myRigidbody.velocity = new Vector2(2, 0);
        if (Input.GetMouseButtonDown(0))
        {
            num++;
        }
        float y = transform.position.y;

        // Each frame closes 10% of the gap to 1.2 units per click counted.
        y = Mathf.Lerp(y, num * 1.2f, 0.1f);

        transform.position=new Vector3(transform.position.x, y,transform.position.z);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        
    }
}
