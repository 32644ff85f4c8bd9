/*
 * Stand-in for the native Encryption library that ZaltelioModel/src/Encryption.cs imports.
 * Both entry points change the buffer in place and report the numbers that undo the change;
 * Decrypt is that inverse, used by the dispatch server stand-in (stubs/BookingServer).
 */
#include <stdlib.h>
#include <time.h>
#include <unistd.h>

static int seeded;

static int next_number(int range)
{
	if (!seeded) {
		srand((unsigned) time(NULL) ^ ((unsigned) getpid() << 16));
		seeded = 1;
	}
	return rand() % range;
}

/* The byte that position i of a buffer is mixed with, for the given numbers. */
static unsigned char key_byte(int i, int num0, int num1, int keyIndex, int num2)
{
	unsigned int k = (unsigned int) (keyIndex + i) * 2654435761u;
	return (unsigned char) ((k >> 24) ^ (num0 + i * num1) ^ (num2 >> (i % 8)));
}

void EncryptLight(unsigned char *input, int length, int *keyStartIndex)
{
	int i;
	*keyStartIndex = next_number(256);
	for (i = 0; i < length; i++)
		input[i] ^= key_byte(i, *keyStartIndex, 0, *keyStartIndex, 0);
}

void Encrypt(unsigned char *input, int length, int *num0, int *num1, int *num2, int *num3)
{
	/* The app reads the four values as num0, num1, keyIndex, num2. */
	int i;
	*num0 = next_number(256);
	*num1 = next_number(256);
	*num2 = next_number(1024);
	*num3 = next_number(65536);
	for (i = 0; i < length; i++)
		input[i] = (unsigned char) ((input[i] ^ key_byte(i, *num0, *num1, *num2, *num3)) + (i % 7));
}

void Decrypt(unsigned char *input, int length, int num0, int num1, int keyIndex, int num2)
{
	int i;
	for (i = 0; i < length; i++)
		input[i] = (unsigned char) ((unsigned char) (input[i] - (i % 7)) ^ key_byte(i, num0, num1, keyIndex, num2));
}
