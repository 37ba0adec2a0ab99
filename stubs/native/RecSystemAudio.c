/*
 * Stand-in for RecSystemAudio.dll: reports system-audio (loopback) capture as available; the
 * recorder stand-in records no sound either way.
 */
#include "common.h"

EXPORT int CanRecordSystemAudio(void) { return 1; }
