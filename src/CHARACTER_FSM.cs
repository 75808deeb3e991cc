namespace InternalPacket
{
	/// <summary>
	/// Pet states of the pet info preview: waiting while dragged is the pet's LobbyIdle, the state
	/// it takes on release its LobbyAction (_BasePet.eState).
	/// </summary>
	public enum CHARACTER_FSM
	{
		FSM_REPAIR_WAIT = 8,
		FSM_REPAIR = 9,
	}
}

// Popup_PetInfoUI imports this namespace beside InternalPacket; nothing it uses is declared in it.
namespace PacketDef
{
}
