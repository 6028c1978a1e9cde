/* Stand-in for Windows CE's system library coredll.dll: only PeekMessage, which the board
 * calls every turn to drop queued taps. This host has no CE message queue, so it always
 * reports that no message is waiting. */
int PeekMessage(void *lpMsg, void *hWnd, int wMsgFilterMin, int wMsgFilterMax, int wRemoveMsg)
{
	return 0;
}
