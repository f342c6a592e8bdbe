/*
 * Each frame copies either the total or the current score from GameController, chosen by
 * isCurrentScore, into this Text with a space between each group of three digits.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreTotal : MonoBehaviour {
	GameController _gController;
	int _totalScore,_currentScore;
	
	Text _txt;
	string score_space;
	int _scoreLength2,_scoreLength1;
	public bool isCurrentScore=false;
	// Use this for initialization
	void Start () {
		 _gController=FindObjectOfType<GameController>();
		_txt=GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
	
	   _totalScore=_gController.totalScore;
	   _currentScore=_gController.currentScore;
		
		if(isCurrentScore==false)score_space=string.Empty+_totalScore;
		if(isCurrentScore==true)score_space=string.Empty+_currentScore;
		
		_scoreLength1=score_space.Length;
		
		
		// _scoreLength2 stays 0, so every number is grouped.
		if(_scoreLength1>_scoreLength2)
		{
			score_space=SpaceString(score_space);
		
		}
		
		_txt.text=score_space;
	}
	
	
	public string SpaceString(string s)
	{
		  
		  // Inserts from the right so earlier indexes stay valid: "1234567" gets a space at 4,
		  // then at 1, giving "1 234 567". Skipping index 0 stops a leading space, as with
		  // "123456".
		  for (int a=s.Length-3; a>=0;a-=3)
			{
		  
			 if(a!=0)
			 {
					s = s.Insert(a, " ");
			 }
			}
			
		  return s;
	} 
	
	
}
