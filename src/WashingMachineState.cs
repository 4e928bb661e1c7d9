/// <summary>
/// Washing machine stages, from closed through waiting for clothes and detergent to working.
/// </summary>
public enum WashingMachineState {
    CLOSED, WAITING_CLOTHES, WAITING_DETERGENT, WORKING
}
