using UnityEngine;

public class Player : MonoBehaviour
{
    public Animator anim;
    public Rigidbody rbody;
    private float inputH;
    private float inputV;

    private bool run = false;

    // Use this for initialization

    void Start ()
    {
        anim = GetComponent<Animator>();
        rbody = GetComponent<Rigidbody>();
        run = false;
    }

    // Update is called once per frame

    void Update ()
    {
        if (Input.GetKeyDown("1"))
        {
            anim.Play("idle" , -1, 0);
        }

        if(Input.GetKey(KeyCode.LeftShift))
        {
            run = true;
        }

        else{
            run = false;
        }
        
        inputH = Input.GetAxis("Horizontal");
        inputV = Input.GetAxis("Vertical");

        anim.SetFloat("inputH" , inputH);
        anim.SetFloat("inputV" , inputV);
        anim.SetBool("run" , run);

        // Velocity is in units a second, at any frame rate: inputV 1 gives 1, or 3 while running.
        float speedV = inputV * 1.0f;
        float speedH = inputH * 0.4f;

        // Sideways movement and running only apply while moving forward; standing or backing up
        // drops strafing.
        if(speedV <= 0)
        {
            speedH = 0;
        }

        else if(run)
        {
            speedH *= 3;
            speedV *= 3;
        }

        rbody.velocity = new Vector3(speedH, 0, speedV) ;
    }
}
