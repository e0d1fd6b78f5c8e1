/// <summary>
/// Marks the envelopes that go over the wire, NetRequest and NetResponse. It has no members.
/// </summary>
public interface ICommond
{
}
