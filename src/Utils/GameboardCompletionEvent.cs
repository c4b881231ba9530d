/*
 * Empty marker event raised globally once a gameboard's completion step runs.
 */
namespace Utils {

    public class GameboardCompletionEvent : IEvent {

    }
}
