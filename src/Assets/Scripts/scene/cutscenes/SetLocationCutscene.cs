/*
 * Changes the scene location. The stream holds a movie name only when the location is Movie, and
 * Start chooses the scene call from the location value.
 */
using UnityEngine;

public class SetLocationCutscene : Cutscene
{
    public Location location;
    public Location backLocation;
    public string movieName;

    public SetLocationCutscene(GameBinaryReader reader): base(reader)
    {
        this.location = (Location)reader.ReadInt32();
        this.backLocation = (Location)reader.ReadInt32();
        if (this.location == Location.Movie)
        {
            this.movieName = reader.ReadString();
        }
    }

    public override void Start()
    {
        this.IsPlaying = false;

        // This numeric test comes before the Movie case. Values below 200 use the one-argument
        // SetLocation and ignore backLocation. Movie passes the back location and movie name, and
        // any other value passes both locations.
        if ((int)this.location < 200)
        {
            AdventureScene.Instance.SetLocation(this.location);
        }
        else if (this.location == Location.Movie)
        {
            AdventureScene.Instance.SetMovieLocation(this.backLocation, this.movieName);
        }
        else
        {
            AdventureScene.Instance.SetLocation(this.location, this.backLocation);
        }
    }
}
