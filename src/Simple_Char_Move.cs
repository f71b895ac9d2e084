/*
 * Moves the sprite each frame from the raw horizontal and vertical input axes, and mirrors it to
 * face its horizontal direction of travel.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class Simple_Char_Move : MonoBehaviour
{
    [SerializeField]
    private float speed = 1.0f;

    private SpriteRenderer characterSprite;

    private void Start()
    {
        characterSprite = GetComponent<SpriteRenderer>();
    }

    private void Update()
    {
        MoveCharacter();
        FlipSpriteToMovement();
    }

    private void MoveCharacter()
    {
        float movementX = Input.GetAxisRaw("Horizontal") * speed * Time.deltaTime;
        // Vertical motion runs at half speed. With speed 1 and a 0.1 s frame, a held up key moves
        // 0.05 units, against 0.1 sideways.
        float movementY = Input.GetAxisRaw("Vertical") * speed * 0.5f * Time.deltaTime;

        transform.Translate(movementX, movementY, 0.0f);
    }

    /// <summary>
    /// With no horizontal input the sprite keeps its last facing.
    /// </summary>
    private void FlipSpriteToMovement()
    {
        if (characterSprite != null)
        {
            if (Input.GetAxisRaw("Horizontal") < 0)
            {
                characterSprite.flipX = true;
            }
            else if (Input.GetAxisRaw("Horizontal") > 0)
            {
                characterSprite.flipX = false;
            }
        }
    }
}
