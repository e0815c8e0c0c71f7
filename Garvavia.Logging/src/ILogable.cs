/*
 * Exposes a settable ISubLog so an object's log sink can be swapped.
 */
namespace Garvavia.Logging
{
    public interface ILogable 
    {
        ISubLog Log { get; set; }
        
    }
}
