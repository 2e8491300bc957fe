/*
 * Tracks a nesting-aware boolean state. BeginningStateByPush and EndingStateByPop are used in
 * matched pairs: a push saves a value and resets state to true, and a pop restores true if the
 * popped value was true. CancelAttemptToRestartState can freeze the state at the current level.
 * While it is frozen, the setter, pushes and pops are ignored, and only nestLevel keeps counting.
 */
using System.Collections.Generic;

static class PresetStateStack
{
    private static int nestLevel = 0;
    private static bool state = true;
    private static int nestLevelStateRestartAttemptMade = -1;
    private static Stack<bool> stateStack = new Stack<bool>();

    public static void ClearStack()
    {
        state = true;
        nestLevel = 0;
        nestLevelStateRestartAttemptMade = -1;
        stateStack.Clear();
    }

    public static bool State
    {
        get { return state; }
        set { if (nestLevelStateRestartAttemptMade == -1) state = value; }
    }
    
    public static void CancelAttemptToRestartState(bool updateTop)
    {
        if (nestLevelStateRestartAttemptMade == -1)
        {
            if (state)
                nestLevelStateRestartAttemptMade = nestLevel; // If the state is already true, remember the current nest level (cleared again in EndingStateByPop).
            else
                state = true;
            if (updateTop && stateStack.Count > 0 && stateStack.Peek())
            {
                stateStack.Pop();
                stateStack.Push(false);
            }
        }
    }

    public static void BeginningStateByPush(bool defaultStateToPush)
    {
        ++nestLevel;
        if (nestLevelStateRestartAttemptMade == -1)
        {
            state = true;
            stateStack.Push(defaultStateToPush);
        }
    }

    public static void EndingStateByPop()
    {
        // Example: frozen at level 2, a push to level 3 and its pop skip the stack. The pop back
        // at level 2 unfreezes the state and then pops.
        if (nestLevelStateRestartAttemptMade == nestLevel)
            nestLevelStateRestartAttemptMade = -1;
        if (nestLevelStateRestartAttemptMade == -1 && stateStack.Count > 0)
        {
            bool wasTrue = stateStack.Pop();
            if (wasTrue)
                state = true;
        }
        if (nestLevel > 0)
            --nestLevel;
    }
}
