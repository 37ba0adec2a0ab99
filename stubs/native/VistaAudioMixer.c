/*
 * Stand-in for VistaAudioMixer.dll, the input volume control on Vista and later: keeps the
 * slider's tick (0..10) for the one plain audio device; no device is touched.
 */
#include "common.h"

static int m_tick = 5;

EXPORT int GetVolumeScale(void) { return m_tick; }

EXPORT int SetVolumeScale(int tick)
{
    m_tick = tick;
    return 1;
}

EXPORT int CreateAudioMixer(const wchar16 *lpBuffer) { return 1; }
EXPORT int DeleteAudioMixer(void) { return 1; }
