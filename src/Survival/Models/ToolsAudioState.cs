/*
 * Five-member enum in declared order; None is zero, so an unset value reads as None.
 */
namespace Survival.Models; 

public enum ToolsAudioState {
    None,
    InAction,
    Action,
    DoneOutAction,
    FailOutAction,
}
