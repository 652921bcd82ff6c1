/*
 * Loops the m_clips sprites on the required Image, choosing each frame from the time elapsed.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class UGUIAnimationPlayer : MonoBehaviour
{
    public Sprite[] m_clips;
    int m_image_cout;
    Image m_image;

    float timer = 0;
    public int m_frame = 0;

    public int framsPerSecond = 24;
    // Start is called before the first frame update
    void Start()
    {
        m_image = GetComponent<Image>();
        m_image_cout = m_clips.Length;
    }
    bool Play = true;
    // Update is called once per frame
    void Update()
    {
        
       
        PlayAnimation(Play);

    }
    void PlayAnimation(bool play = true)
    {
        if (play)
        {
            timer += Time.deltaTime;
            // Index is elapsed seconds times framsPerSecond; at 24 fps with 10 clips, 1.0 s gives
            // 24, and 24 % 10 shows frame 4. m_clips must not be empty, because its length is the
            // modulus.
            int index = (int)(timer / (1.0f / (framsPerSecond)));
            m_frame = index % m_image_cout;
            m_image.sprite = m_clips[m_frame];

        }
       




    }




}
