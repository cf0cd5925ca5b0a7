/*
 * Stand-in for user32.dll SendMessage as Galnelin.Executables.Win32 calls it (list view column
 * order). Mono loads libuser32.so for user32.dll. Nothing is drawn: the order is only kept, per
 * window handle and column. LVM_SETCOLUMN stores iOrder, LVM_GETCOLUMN reads it back; a column
 * whose order was never set has its own index as order.
 */
#define LVM_GETCOLUMN (0x1000 + 95)
#define LVM_SETCOLUMN (0x1000 + 96)

/* Same field order as Win32.LV_COLUMN. */
typedef struct
{
	int mask;
	int fmt;
	int cx;
	char *pszText;
	int cchTextMax;
	int iSubItem;
	int iImage;
	int iOrder;
} LV_COLUMN;

static struct { void *hWnd; int column; int order; } orders[1024];
static int count;

int SendMessage(void *hWnd, int msg, int wParam, LV_COLUMN *lParam)
{
	int i;

	for (i = 0; i < count && (orders[i].hWnd != hWnd || orders[i].column != wParam); i++);

	if (msg == LVM_SETCOLUMN)
	{
		if (i == count) count++;
		orders[i].hWnd = hWnd;
		orders[i].column = wParam;
		orders[i].order = lParam->iOrder;
	}
	else if (msg == LVM_GETCOLUMN)
	{
		lParam->iOrder = i < count ? orders[i].order : wParam;
	}

	return 1;
}
