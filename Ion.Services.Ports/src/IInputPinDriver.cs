namespace Ion.Services.Ports
{
    /// <summary>
    /// Initialize is called once after construction, with the database id and the pin's location on
    /// the board, before State is read.
    /// </summary>
    public interface IInputPinDriver
    {
        /// <summary>
        /// Method called after the constructor to initialize driver
        /// </summary>
        /// <param name="id">ID of component in DB</param>
		void Initialize(int id, int internalId, int boardId);
			
        /// <summary>
        /// Current Pin State
        /// </summary>
        string State { get; }

        /// <summary>
        /// How to notify driver about change in state
        /// </summary>
        InputPinTriggeringType TriggeringType { get; }
    }
}
