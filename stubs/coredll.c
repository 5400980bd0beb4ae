/* Stand-in for Windows CE's coredll: only ShowWindow, which Form1 calls when the picture
 * picker is cancelled. There is no device shell to minimise to, so it does nothing and
 * reports success (TRUE). */
int ShowWindow(void *hWnd, int nCmdShow)
{
	(void)hWnd;
	(void)nCmdShow;
	return 1;
}
