/*
 * Runs an eight-racer knockout tournament across scene loads and keeps its progress in
 * PlayerPrefs, so each visit to this scene moves the bracket forward by one round. Start resets
 * the state when a new tournament begins. It then calls chart once, or calls it repeatedly until
 * the bracket is finished when "gameover" is set. chart raises the "race" counter, labels the
 * round, decides the winners of the round just closed through Race_result, and then loads and
 * shows the names. Racers are indexed 1 to 8, with 1 being the player, and the bracket keys store
 * those indices.
 */
using UnityEngine;

[System.Serializable]
public class result : MonoBehaviour {
    public UnityEngine.UI.Text info;
    /// <summary>
    /// Indexed 1 to 8 to match the racer indices stored in the bracket keys; slots 0 and 9 stay
    /// unset.
    /// </summary>
    string[] racer_name;
    /// <summary>
    /// Name pools for opponents 2 to 8, filled only when a new tournament starts.
    /// </summary>
    string[] player_2;
    string[] player_3;
    string[] player_4;
    string[] player_5;
    string[] player_6;
    string[] player_7;
    string[] player_8;
    public virtual void Start() {
        // Starts the attached clip at a random offset within its length.
        audio.time = Random.Range(0, audio.clip.length);
        racer_name = new string[10];
        // On a new tournament race reads 0, and Clear also deletes gameover, so the check below
        // then sees 0 and plays one round instead of simulating the rest.
        if (PlayerPrefs.GetInt("race") == 0)
        {
            Clear();
        }
        if (PlayerPrefs.GetInt("gameover") == 0)
        {
            chart();
        }
        else {
            // With gameover set, the remaining rounds are simulated in this one visit; each chart
            // call raises race by one, so the loop stops once it reaches 4.
            while (PlayerPrefs.GetInt("race") < 4)
            {
                chart();
            }
        }
    }
    public virtual void chart() {
        if (PlayerPrefs.GetInt("race") == 0)
        {
            RandomParticipant();
        }
        // race counts completed steps: 1 after the draw, 2 after the quarter finals, 3 after the
        // semis and 4 once the final is done.
        PlayerPrefs.SetInt("race",PlayerPrefs.GetInt("race") + 1);
        if (PlayerPrefs.GetInt("race") >= 4) {
            info.text = "end of race";
        }
        else {
            if (PlayerPrefs.GetInt("race") == 1) {
                info.text = "quarter final";
            }
            if (PlayerPrefs.GetInt("race") == 2) {
                info.text = "semi final";
            }
            if (PlayerPrefs.GetInt("race") == 3) {
                info.text = "final";
            }
        }
        // Runs after the round label so that a player win at race 4 can replace "end of race" with
        // the points message; names are loaded before display because Register_name reads
        // racer_name.
        Race_result();
        Participant();
        Register_name();
    }
    public virtual void Clear() {
        // Opponent names are not deleted here; RandomParticipant overwrites them the next time
        // race is 0.
        PlayerPrefs.DeleteKey("race");
        PlayerPrefs.DeleteKey("quarter1");
        PlayerPrefs.DeleteKey("quarter2");
        PlayerPrefs.DeleteKey("quarter3");
        PlayerPrefs.DeleteKey("quarter4");
        PlayerPrefs.DeleteKey("semi1");
        PlayerPrefs.DeleteKey("semi2");
        PlayerPrefs.DeleteKey("winner");
        PlayerPrefs.DeleteKey("gameover");
    }
    public virtual void RandomParticipant() {
        player_2 = new string[] {"mike", "kevin", "cain", "bendito", "jenny", "cammy", "john", "anita", "rain", "cloud"};
        player_3 = new string[] {"rob", "max", "collins", "cambell", "toro", "chris", "alex", "jack", "rinko", "david"};
        player_4 = new string[] {"randy", "allen", "michelle", "jeremy", "raul", "george", "jason", "sara", "bobbie", "becky"};
        player_5 = new string[] {"gerrod", "dave", "eddie", "nigel", "tim", "ryan", "paolo", "shawn", "marc", "tyson"};
        player_6 = new string[] {"heidi", "mark", "joe", "jerry", "oliver", "brian", "jeff", "graham", "simon", "justin"};
        player_7 = new string[] {"valerie", "jimmy", "javier", "perry", "thomas", "craig", "zach", "adam", "steve", "william"};
        player_8 = new string[] {"phil", "ray", "patrick", "steward", "steven", "brad", "matt", "dan", "tom", "kid"};
        // Random.Range with int arguments excludes the upper bound, so it gives an index from 0 to
        // 9.
        PlayerPrefs.SetString("player_2",player_2[Random.Range(0, 10)]);
        PlayerPrefs.SetString("player_3",player_3[Random.Range(0, 10)]);
        PlayerPrefs.SetString("player_4",player_4[Random.Range(0, 10)]);
        PlayerPrefs.SetString("player_5",player_5[Random.Range(0, 10)]);
        PlayerPrefs.SetString("player_6",player_6[Random.Range(0, 10)]);
        PlayerPrefs.SetString("player_7",player_7[Random.Range(0, 10)]);
        PlayerPrefs.SetString("player_8",player_8[Random.Range(0, 10)]);
    }
    public virtual void Participant() {
        racer_name[1] = "player";
        racer_name[2] = PlayerPrefs.GetString("player_2");
        racer_name[3] = PlayerPrefs.GetString("player_3");
        racer_name[4] = PlayerPrefs.GetString("player_4");
        racer_name[5] = PlayerPrefs.GetString("player_5");
        racer_name[6] = PlayerPrefs.GetString("player_6");
        racer_name[7] = PlayerPrefs.GetString("player_7");
        racer_name[8] = PlayerPrefs.GetString("player_8");
    }
    public virtual void Register_name() {
        // Each bracket tier is shown only once its results exist; for example at race 2 the eight
        // names and four quarter winners are set, while the semi and winner labels are left
        // untouched.
        if (PlayerPrefs.GetInt("race") > 0) {
            ((TextMesh)this.transform.FindChild("1").GetComponent(typeof(TextMesh))).text = racer_name[1];
            ((TextMesh)this.transform.FindChild("2").GetComponent(typeof(TextMesh))).text = racer_name[2];
            ((TextMesh)this.transform.FindChild("3").GetComponent(typeof(TextMesh))).text = racer_name[3];
            ((TextMesh)this.transform.FindChild("4").GetComponent(typeof(TextMesh))).text = racer_name[4];
            ((TextMesh)this.transform.FindChild("5").GetComponent(typeof(TextMesh))).text = racer_name[5];
            ((TextMesh)this.transform.FindChild("6").GetComponent(typeof(TextMesh))).text = racer_name[6];
            ((TextMesh)this.transform.FindChild("7").GetComponent(typeof(TextMesh))).text = racer_name[7];
            ((TextMesh)this.transform.FindChild("8").GetComponent(typeof(TextMesh))).text = racer_name[8];
        }
        if (PlayerPrefs.GetInt("race") > 1) {
            ((TextMesh)this.transform.FindChild("quarter1").GetComponent(typeof(TextMesh))).text = racer_name[PlayerPrefs.GetInt("quarter1")];
            ((TextMesh)this.transform.FindChild("quarter2").GetComponent(typeof(TextMesh))).text = racer_name[PlayerPrefs.GetInt("quarter2")];
            ((TextMesh)this.transform.FindChild("quarter3").GetComponent(typeof(TextMesh))).text = racer_name[PlayerPrefs.GetInt("quarter3")];
            ((TextMesh)this.transform.FindChild("quarter4").GetComponent(typeof(TextMesh))).text = racer_name[PlayerPrefs.GetInt("quarter4")];
        }
        if (PlayerPrefs.GetInt("race") > 2) {
            ((TextMesh)this.transform.FindChild("semi1").GetComponent(typeof(TextMesh))).text = racer_name[PlayerPrefs.GetInt("semi1")];
            ((TextMesh)this.transform.FindChild("semi2").GetComponent(typeof(TextMesh))).text = racer_name[PlayerPrefs.GetInt("semi2")];
        }
        if (PlayerPrefs.GetInt("race") > 3) {
            ((TextMesh)this.transform.FindChild("winner").GetComponent(typeof(TextMesh))).text = racer_name[PlayerPrefs.GetInt("winner")];
        }
    }
    /// <summary>
    /// Settles the round that the current race value has just closed; each round reads the winner
    /// indices stored by the one before, so rounds must run in order.
    /// </summary>
    public virtual void Race_result() {
        // Pairs are 1v2, 3v4, 5v6 and 7v8. The player takes quarter1 unless gameover is set, in
        // which case racer 2 does. The other pairs are coin flips, with the lower index winning
        // when Random.value is above 0.5.
        if (PlayerPrefs.GetInt("race") == 2) {
            if (PlayerPrefs.GetInt("gameover") == 0) {
                PlayerPrefs.SetInt("quarter1",1);
            }
            else {
                PlayerPrefs.SetInt("quarter1",2);
            }
            if (!(Random.value <= 0.5f)) {
                PlayerPrefs.SetInt("quarter2",3);
            }
            else {
                PlayerPrefs.SetInt("quarter2",4);
            }
            if (!(Random.value <= 0.5f)) {
                PlayerPrefs.SetInt("quarter3",5);
            }
            else {
                PlayerPrefs.SetInt("quarter3",6);
            }
            if (!(Random.value <= 0.5f)) {
                PlayerPrefs.SetInt("quarter4",7);
            }
            else {
                PlayerPrefs.SetInt("quarter4",8);
            }
        }
        if (PlayerPrefs.GetInt("race") == 3) {
            if (PlayerPrefs.GetInt("gameover") == 0) {
                PlayerPrefs.SetInt("semi1",1);
            }
            else {
                // Keeps the player out of the semi: if the player won quarter1 and then lost,
                // quarter1 is 1, so semi1 always goes to the quarter2 winner.
                if (!(Random.value <= 0.5f) && PlayerPrefs.GetInt("quarter1") != 1) {
                    PlayerPrefs.SetInt("semi1",PlayerPrefs.GetInt("quarter1"));
                }
                else {
                    PlayerPrefs.SetInt("semi1",PlayerPrefs.GetInt("quarter2"));
                }
            }
            if (!(Random.value <= 0.5f)) {
                PlayerPrefs.SetInt("semi2",PlayerPrefs.GetInt("quarter3"));
            }
            else {
                PlayerPrefs.SetInt("semi2",PlayerPrefs.GetInt("quarter4"));
            }
        }
        if (PlayerPrefs.GetInt("race") == 4) {
            if (PlayerPrefs.GetInt("gameover") == 0) {
                PlayerPrefs.SetInt("winner",1);
                info.text = "winner +" + PlayerPrefs.GetFloat("point_race") + "pts";
                // cash is replaced by point_race rather than added to, while points accumulates
                // it.
                PlayerPrefs.SetFloat("cash",PlayerPrefs.GetFloat("point_race"));
                PlayerPrefs.SetFloat("points",PlayerPrefs.GetFloat("points") + PlayerPrefs.GetFloat("point_race"));
                PlayerPrefs.SetFloat(PlayerPrefs.GetString("map") + "_event_race",2);
            }
            else if (PlayerPrefs.GetInt("semi1") == 1) {
                // A player who reached the final but lost hands the title to the other finalist.
                PlayerPrefs.SetInt("winner",PlayerPrefs.GetInt("semi2"));
            }
            else if (!(Random.value <= 0.5f)) {
                PlayerPrefs.SetInt("winner",PlayerPrefs.GetInt("semi1"));
            }
            else {
                PlayerPrefs.SetInt("winner",PlayerPrefs.GetInt("semi2"));
            }
        }
    }
    public virtual void Update() {
    }
    public virtual void OnResult() {
        // Deleting race lets the next Start read 0 and begin a new tournament with a fresh draw.
        if (PlayerPrefs.GetInt("race") >= 4) {
            Application.LoadLevel("ads");
            Clear();
        }
        else {
            Application.LoadLevel("Loading");
        }
    }
}
