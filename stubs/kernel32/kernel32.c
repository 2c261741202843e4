/* Stand-in: Mono has no kernel32.dll. PreviewManager's QueryPerformanceCounter and
 * QueryPerformanceFrequency are given here over clock_gettime(CLOCK_MONOTONIC), in
 * nanoseconds; App.config maps kernel32.dll to this libkernel32.so. */
#include <stdint.h>
#include <time.h>

short QueryPerformanceCounter(int64_t *x)
{
	struct timespec ts;
	if (clock_gettime(CLOCK_MONOTONIC, &ts) != 0)
	{
		return 0;
	}
	*x = (int64_t)ts.tv_sec * 1000000000LL + ts.tv_nsec;
	return 1;
}

short QueryPerformanceFrequency(int64_t *x)
{
	*x = 1000000000LL;
	return 1;
}
