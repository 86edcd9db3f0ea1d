/* Stand-in for the Objective-C runtime's message send: each send is handed to the dispatcher that
   the managed stand-in (ObjCRuntime.Runtime) installs when it starts. The receiver, the selector
   and up to two integer-sized arguments travel as they are. */
#include <stdint.h>

typedef intptr_t (*dispatcher_t) (intptr_t receiver, intptr_t selector, intptr_t arg1, intptr_t arg2, int super);

static dispatcher_t dispatcher;

void objc_set_dispatcher (dispatcher_t value)
{
	dispatcher = value;
}

intptr_t objc_msgSend (intptr_t receiver, intptr_t selector, intptr_t arg1, intptr_t arg2)
{
	return dispatcher (receiver, selector, arg1, arg2, 0);
}

intptr_t objc_msgSendSuper (intptr_t receiver, intptr_t selector, intptr_t arg1, intptr_t arg2)
{
	return dispatcher (receiver, selector, arg1, arg2, 1);
}
