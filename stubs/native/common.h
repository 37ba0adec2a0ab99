/*
 * Shared code of the native engine stand-ins (the .c files in stubs/native): strings and paths as Mono passes
 * them, plain file helpers, the .ecm project container, .fsa audio files and running Debian's
 * ffmpeg/ffprobe. Screen capture, codecs and devices are not rebuilt.
 *
 * .ecm container (little endian, all numbers uint32):
 *   "ECMS" version duration_ms width height freeTag videoAttr audioKbps optimizeLevel nKeyframes
 *   nKeyframes x {pos_ms width height}   (ascending pos)
 *   nItems, then nItems x {kind nameLen name[nameLen] size data[size]}
 *   kinds: 1 project.fsp, 2 cursor, 3 photo, 4 inteIndex.txt, 5 BGM.fsa, 6 one file of images\ (name)
 *   version 0x7F00 = empty project (GenerateEmptyProject), 0x0900 = current with media, 0x05..0x08xx old.
 * .fsa file: "FSA1" duration_ms kbps, then an import's int16 mono samples at FSA_RATE Hz (none in older files).
 */
#ifndef STUB_COMMON_H
#define STUB_COMMON_H

#include <stdint.h>

#define EXPORT __attribute__((visibility("default")))

typedef uint16_t wchar16;

char *w2path(const wchar16 *w);
char *a2path(const char *s);
void put_w(wchar16 *dst, int cap, const char *s);
long now_ms(void);

unsigned char *read_file(const char *path, uint32_t *size);
int write_file(const char *path, const void *data, uint32_t size);
int file_exists(const char *path);
int is_dir(const char *path);
int make_dirs(const char *path);

#define ECM_EMPTY_VERSION 0x7F00
#define ECM_VERSION 0x0900

enum { ITEM_FSP = 1, ITEM_CURSOR, ITEM_PHOTO, ITEM_INTE, ITEM_BGM, ITEM_IMAGE };

typedef struct { uint32_t pos, w, h; } ecm_kf;
typedef struct { uint32_t kind; char *name; uint32_t size; unsigned char *data; } ecm_item;
typedef struct {
    uint32_t version, duration, width, height, freetag, videoattr, audiokbps, optimized;
    uint32_t nkf;
    ecm_kf *kf;
    uint32_t nitem;
    ecm_item *item;
} ecm;

void ecm_init(ecm *e);
int ecm_load(const char *path, ecm *e, int lenient);
int ecm_save(const char *path, ecm *e);
void ecm_free(ecm *e);
void ecm_add_kf(ecm *e, uint32_t pos, uint32_t w, uint32_t h);
int ecm_kf_at(const ecm *e, uint32_t ts);
int ecm_convert(const char *src, const char *dst, int version, int optimized, int dropvideo);
int ecm_extract(const char *path, char *files[6]);
int ecm_embed(const char *path, char *files[6]);
int ecm_verify(const char *path);
int ecm_fix(const char *src, const char *dst);

#define FSA_RATE 8000

int fsa_write(const char *path, uint32_t ms, uint32_t kbps);
int fsa_add_samples(const char *path, const char *src);
int fsa_duration(const char *path);

int run_tool(char *const argv[], const char *out);
int make_blank_media(const char *out, int w, int h, uint32_t ms, const char *keyframes);
uint32_t probe_duration(const char *path);

#endif
