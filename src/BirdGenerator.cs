/*
 * Spawns a row of nine bird rigidbodies as children of this object and sweeps the whole group side
 * to side across the camera view. Start builds the row and measures its width, then sets the group
 * moving left. Each frame, Update reads the screen edges and reverses direction when the group's
 * left end nears the left edge or its right end passes the right edge.
 */
using UnityEngine;

[System.Serializable]
public class BirdGenerator : MonoBehaviour
{
    public Rigidbody bird;
    public int generateDelayInSeconds = 0;
    public Rigidbody tempBird;
    private int amountToMoveH;
    public float leftmost;
    public float rightmost;

    public bool boolRight = false;
    public bool boolLeft = false;
    public bool boolDown = false;
    public int movedownsteps = 0;

    public float lastobjectpos = 0.0f;
    public float gameobjectwidth = 0.0f;
    public float cubeposition = 0.0f;

    public Material[] birdMaterials;

    public virtual void Start()
    {
        cubeposition = transform.position.x;
        generateBirds();
        amountToMoveH = 6;
        movedownsteps = 0;
        boolRight = false;
        boolLeft = true;
        boolDown = false;
    }

    public virtual void generateBirds()
    {
        for (int i = 0; i < 9; i++)
        {
            for (int j = 0; j < 1; j++)
            {
                // j only takes 0, so the birds are placed at world x = -1, 2, …, 23, with y = 0
                // and z = 5, no matter where the generator stands.
                tempBird = (Rigidbody)Instantiate(bird, new Vector3(3 * i - 1, 2 * j, 5), transform.rotation);
                tempBird.transform.parent = transform;
                lastobjectpos = 3 * i - 1;
            }
        }

        // Start sets cubeposition first, so the width runs from the generator's x to the last bird.
        gameobjectwidth = lastobjectpos - cubeposition;
    }

    public virtual void Update()
    {
        // This local hides the field, so the width from Start stays fixed while this value follows
        // the current x.
        float cubeposition;
        cubeposition = transform.position.x;
        leftmost = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 5)).x;
        rightmost = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 5)).x;
        float moveHorizontal;
        moveHorizontal = amountToMoveH * Time.deltaTime;
        // This runs before the right-edge test, so if both edges are crossed at once the group
        // moves left.
        if (cubeposition < leftmost + 1)
        {
            boolRight = true;
            boolLeft = false;
            boolDown = true;
        }

        if ((cubeposition + gameobjectwidth) > rightmost)
        {
            boolRight = false;
            boolLeft = true;
            boolDown = true;
        }

        if (boolLeft)
            transform.Translate(Vector3.left * moveHorizontal, Space.World);
        if (boolRight)
            transform.Translate(Vector3.right * moveHorizontal, Space.World);
    }
}
