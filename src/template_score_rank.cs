/*
 * Fills one row of a score ranking with rank, name, score and camp.
 */
using Cross;
using UnityEngine;

public class template_score_rank : MonoBehaviour
{
    public UILabel rankLabel;
    public UILabel rank1Label;
    public UILabel nameLabel;
    public UILabel scoreLabel;
    public UILabel campLabel;

    public void InitRank(string name, uint rank, uint score, uint camp)
    {
        // Ranks 1 to 3 use rankLabel, and every other rank, including 0, uses rank1Label; both
        // receive the text so either can be shown.
        if (rank >= 1 && rank <= 3)
        {
            rankLabel.gameObject.SetActive(true);
            rank1Label.gameObject.SetActive(false);
        }
        else
        {
            rankLabel.gameObject.SetActive(false);
            rank1Label.gameObject.SetActive(true);
        }
        rankLabel.text = rank.ToString();
        rank1Label.text = rank.ToString();
        nameLabel.text = name;
        scoreLabel.text = score.ToString();
        // Camp 1 shows zheng and any other value shows xie.
        if (camp == 1)
        {
            campLabel.text = "zheng";
        }
        else
        {
            campLabel.text = "xie";
        }
    }
}
