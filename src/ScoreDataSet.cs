/*
 * Serializable records. ScoreDataSet holds one ranking entry, and its field names match the
 * nickname, score, bodyindex, colorindex, hellmetindex and wincomment keys that RankingBoard
 * reads. UserDataSaveSet holds saved user values, all as strings.
 */
using System;
using UnityEngine;
[Serializable]
public class ScoreDataSet
{
    public string nickname;
    public int score;
    public int bodyindex;
    public int colorindex;
    public int hellmetindex; // 머리
    public string wincomment;

    /// <summary>
    /// The empty constructor leaves every field at its default, for serializers that create the
    /// object before filling it.
    /// </summary>
    public ScoreDataSet()
    {

    }
    public ScoreDataSet(string nickname, int score, int bodyindex, int colorindex, int hellmetindex, string wincomment)
    {
        this.nickname = nickname;
        this.score = score;
        this.bodyindex = bodyindex;
        this.colorindex = colorindex;
        this.hellmetindex = hellmetindex;
        this.wincomment = wincomment;
    }
}
[Serializable]
public class UserDataSaveSet{
    public string wear;
    public string character;
    public string hellmet;
    public string topscore;
    public string toprank;
    public string coin;
    public UserDataSaveSet()
    {

    }
    public UserDataSaveSet(string wear, string character, string hellmet, string topscore, string toprank, string coin)
    {
        this.wear = wear;
        this.character = character;
        this.hellmet = hellmet;
        this.topscore = topscore;
        this.toprank = toprank;
        this.coin = coin;
    }
}
