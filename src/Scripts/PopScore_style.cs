/*
 * Pops up a score number: it scales in, drifts upward while slowing, jitters briefly, then shrinks
 * away and destroys itself. iTween's oncomplete callbacks chain init, ScoreShow and updateFrame
 * together.
 */
using UnityEngine;

public class PopScore_style : Sprite
{
    public GameScoreScript Txt;
    private int frame;
    private float y;
    private float yJian = 0.015f;
    private float Jian_add = 0.0004f;
    public void init(int score )
    {
        Txt.init();
        Txt.setNumber(score);
        y = transform.position.y;
        DalayTime = 0.05f;
        iTween.ScaleFrom(gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "easeType", "easeOutBack", "time", 0.3f,"oncompletetarget", gameObject, "oncomplete", "ScoreShow"));
    }

    public void ScoreShow()
    {
        onEnterFrame("updateFrame", null);
    }

    public void updateFrame()
    {
        // The upward step shrinks by 0.0004 each call, so twelve calls lift the text by about
        // 0.149.
        yJian -= Jian_add;
        y += yJian;
        transform.position = new Vector3(transform.position.x, y,0);
        frame++;
        // Calls 9 to 11 randomise scale and alpha slightly; call 12 stops the updates and starts
        // the shrink-out.
        if (frame > 8 && frame < 12)
        {
            float Sca = 0.95f + Random.Range(-0.05f, 0.1f);
            alpha = 0.95f + Random.Range(-0.05f, 0.05f);
            transform.localScale = new Vector3(Sca, Sca, Sca);
        }
        else if (frame == 12)
        {
            RemoveEnterFrame();
            iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "easeType", "easeInBack", "time", 0.3f, "oncompletetarget", gameObject, "oncomplete", "Dispose"));
        }
    }

    public void Dispose()
    {
        base.Dispose();
        Destroy(gameObject);
    }
}
