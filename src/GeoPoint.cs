/// <summary>
/// One point of the GPS list (Info.GPSlist); no script reads or writes a member of it yet.
/// </summary>
public class GeoPoint {
}
