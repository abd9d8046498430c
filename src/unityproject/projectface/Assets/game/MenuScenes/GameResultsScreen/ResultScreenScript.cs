/*
 * Holds the results screen's inspector-assigned snail part setters and text boxes, two fixed word
 * lists and a list of positions. It also has a helper that turns a race time in milliseconds into
 * a "minutes:seconds.hundredths" string for the time labels.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


public class ResultScreenScript : MonoBehaviour {

	/// <summary>
	/// Assigned in the inspector; the arrays are read by index, so their order is the order the
	/// results screen uses.
	/// </summary>
	public SetSnailPartsScript[] players;
	public TextBoxBehaviour[] playerNames;
	public TextBoxBehaviour[] raceTimes;
	public TextBoxBehaviour[] experienceLabels;
	
	// name generation
	private string[] firstName = { "Aaron", "Abdul", "Abe", "Abel", "Abram", "Adam", "Adan", "Ahmad", "Al", "Alan", "Alden", "Aldo", "Alec", "Alex", "Ali", "Allan", "Allen", "Alton", "Alva", "Alvin", "Amado", "Amos", "Andre", "Andy", "Angel", "Anton", "Arden", "Ariel", "Arlen", "Arlie", "Aron", "Arron", "Art", "Asa", "Avery", "Barry", "Bart", "Basil", "Beau", "Ben", "Benny", "Berry", "Bert", "Bill", "Billy", "Blair", "Blake", "Bo", "Bob", "Bobby", "Boris", "Boyce", "Boyd", "Brad", "Brady", "Brain", "Brant", "Bret", "Brett", "Brian", "Brice", "Britt", "Brock", "Bruce", "Bruno", "Bryan", "Bryce", "Bryon", "Buck", "Bud", "Buddy", "Burl", "Burt", "Byron", "Caleb", "Carey", "Carl", "Carlo", "Carol", "Cary", "Casey", "Cecil", "Cesar", "Chad", "Chang", "Chas", "Chase", "Chet", "Chi", "Chong", "Chris", "Chuck", "Chung", "Clair", "Clark", "Claud", "Clay", "Cleo", "Cliff", "Clint", "Clyde", "Cody", "Colby", "Cole", "Colin", "Corey", "Cory", "Coy", "Craig", "Cruz", "Curt", "Cyril", "Cyrus", "Dale", "Damon", "Dan", "Dana", "Dane", "Danny", "Dante", "Daren", "Darin", "Dario", "Daron", "Daryl", "Dave", "David", "Davis", "Dean", "Dee", "Del", "Denis", "Denny", "Deon", "Derek", "Devin", "Devon", "Dewey", "Dick", "Diego", "Dino", "Dion", "Dirk", "Don", "Dong", "Donn", "Donny", "Donte", "Doug", "Doyle", "Drew", "Duane", "Dusty", "Dwain", "Dylan", "Earl", "Earle", "Ed", "Eddie", "Eddy", "Edgar", "Edwin", "Efren", "Elden", "Eldon", "Eli", "Elias", "Ellis", "Elmer", "Elmo", "Eloy", "Elroy", "Elton", "Elvin", "Elvis", "Emery", "Emil", "Emile", "Emory", "Enoch", "Eric", "Erich", "Erick", "Erik", "Erin", "Ernie", "Errol", "Ervin", "Erwin", "Ethan", "Evan", "Ezra", "Felix", "Fidel", "Floyd", "Frank", "Fred", "Fritz", "Gail", "Gale", "Galen", "Garry", "Garth", "Gary", "Gavin", "Gayle", "Gene", "Gerry", "Gil", "Gino", "Glen", "Glenn", "Grady", "Graig", "Grant", "Greg", "Gregg", "Gus", "Guy", "Hai", "Hal", "Hank", "Hans", "Harry", "Heath", "Henry", "Herb", "Hiram", "Homer", "Hong", "Hosea", "Hoyt", "Huey", "Hugh", "Hugo", "Hung", "Hyman", "Ian", "Ike", "Ira", "Irvin", "Irwin", "Isaac", "Isiah", "Issac", "Ivan", "Ivory", "Jack", "Jacob", "Jae", "Jaime", "Jake", "Jamal", "Jamar", "Jame", "Jamel", "James", "Jamey", "Jamie", "Jan", "Jared", "Jarod", "Jason", "Jay", "Jc", "Jean", "Jed", "Jeff", "Jere", "Jerry", "Jess", "Jesse", "Jesus", "Jewel", "Jim", "Jimmy", "Joan", "Jody", "Joe", "Joel", "Joey", "John", "Jon", "Jonah", "Jonas", "Jorge", "Jose", "Josef", "Josh", "Josue", "Juan", "Jude", "Jules", "Julio", "Karl", "Kasey", "Keith", "Kelly", "Ken", "Kenny", "Kent", "Kerry", "Keven", "Kevin", "Kieth", "Kim", "King", "Kip", "Kirby", "Kirk", "Korey", "Kory", "Kraig", "Kris", "Kurt", "Kyle", "Lacy", "Lamar", "Lance", "Lane", "Lanny", "Larry", "Lee", "Leif", "Leigh", "Len", "Lenny", "Leo", "Leon", "Leroy", "Les", "Levi", "Lewis", "Lino", "Lloyd", "Logan", "Lon", "Long", "Lonny", "Loren", "Lou", "Louie", "Louis", "Loyd", "Lucas", "Lucio", "Luigi", "Luis", "Luke", "Lupe", "Lyle", "Lyman", "Lynn", "Mac", "Mack", "Major", "Malik", "Man", "Marc", "Marco", "Maria", "Mario", "Mark", "Marty", "Mary", "Mason", "Matt", "Mauro", "Max", "Mel", "Merle", "Micah", "Mike", "Mikel", "Milan", "Miles", "Milo", "Minh", "Mitch", "Monte", "Monty", "Mose", "Moses", "Moshe", "Myles", "Myron", "Neal", "Ned", "Neil", "Nick", "Nicky", "Nigel", "Noah", "Noble", "Noe", "Noel", "Nolan", "Odell", "Odis", "Olen", "Olin", "Ollie", "Omar", "Omer", "Oren", "Orval", "Oscar", "Otha", "Otis", "Otto", "Owen", "Pablo", "Paris", "Pat", "Paul", "Pedro", "Percy", "Perry", "Pete", "Peter", "Phil", "Quinn", "Ralph", "Ramon", "Randy", "Raul", "Ray", "Reed", "Reid", "Rene", "Rex", "Rey", "Reyes", "Rhett", "Rich", "Rick", "Ricky", "Rico", "Riley", "Rob", "Robby", "Robin", "Robt", "Rocco", "Rocky", "Rod", "Roger", "Rolf", "Roman", "Romeo", "Ron", "Ronny", "Rory", "Ross", "Roy", "Royal", "Royce", "Ruben", "Rubin", "Rudy", "Rufus", "Russ", "Rusty", "Ryan", "Sal", "Sam", "Sammy", "Sandy", "Sang", "Santo", "Saul", "Scot", "Scott", "Sean", "Seth", "Shad", "Shane", "Shaun", "Shawn", "Shon", "Sid", "Silas", "Simon", "Sol", "Son", "Sonny", "Stacy", "Stan", "Steve", "Sung", "Tad", "Ted", "Teddy", "Terry", "Thad", "Thanh", "Theo", "Tim", "Timmy", "Titus", "Toby", "Tod", "Todd", "Tom", "Tomas", "Tommy", "Toney", "Tony", "Tory", "Tracy", "Trent", "Trey", "Troy", "Tuan", "Ty", "Tyler", "Tyree", "Tyron", "Tyson", "Val", "Van", "Vance", "Vern", "Vince", "Vito", "Von", "Wade", "Waldo", "Wally", "Ward", "Wayne", "Wes", "Wiley", "Will", "Willy", "Wm", "Wyatt", "Yong", "Young", "Zack", "Zane" };
	/// <summary>
	/// Second word list, drawn from alongside firstName.
	/// </summary>
	private string[] lastName = { "Dirty", "Clean", "Lucky", "Cold", "Hot", "Dark", "Light", "Early", "Safe",
		"Angry", "Sleepy", "Funny", "Mean", "Tired", "Rich", "Slim", "Lazy", "Sharp", "Thin" };

	/// <summary>
	/// Empty, because Unity creates MonoBehaviours itself. Field initializers and the inspector
	/// supply all state.
	/// </summary>
	public ResultScreenScript()
	{
		
	}
			
			
	private List<int> positions = new List<int>();
	
	public void Initialize() {
		RaceSettings raceSettings = RaceSettings.getRaceSettingsInstance();
	}
	
    /// <summary>
    /// Splits the total into whole minutes, leftover seconds and leftover milliseconds.
    /// Milliseconds are shown as hundredths by truncating, not rounding. For example, 125678 gives
    /// sec 125 and min 2, then sec 5 and msec 678, so the result is "2:05.67". Minutes are not
    /// capped or padded, so 3600000 gives "60:00.00".
    /// </summary>
    private string formatRaceTime(int milliseconds)
    {
        int sec = milliseconds / 1000;
        int min = sec / 60;
        // Removes the whole minutes so that sec stays in 0..59 for non-negative input.
        sec -= min * 60;
        int msec = milliseconds % 1000;
        // msec / 10 is always in 0..99 here, so D2 always prints exactly two digits.
        return string.Format("{0}:{1:D2}.{2:D2}", min, sec, msec / 10);
    }

}
