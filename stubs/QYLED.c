/*
 * Stand-in for the LED controller maker's QYLED.dll, which drives the controller card (a device)
 * and can't be had here. SendInternalText_Net sends each item to the card at the given IP on
 * QYLED_PORT as one UTF-8 line: the twelve ints and the power-off flag, comma-separated, then the
 * text. netProtocol 1 sends it over UDP, 2 over TCP (connect, send, close). Returns 0 when sent.
 */
#define _GNU_SOURCE
#include <arpa/inet.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <unistd.h>

#define QYLED_PORT 5005

int SendInternalText_Net(const char *text, const char *cardIP, int netProtocol, int areaWidth,
                         int areaHeight, int uid, int ledColor, int showType,
                         int moveSpeed, int stopTime, int fontColor, int fontStyle,
                         int fontSize, int updateStyle, int powerOffSave)
{
    struct sockaddr_in card;
    memset(&card, 0, sizeof card);
    card.sin_family = AF_INET;
    card.sin_port = htons(QYLED_PORT);
    if (inet_pton(AF_INET, cardIP, &card.sin_addr) != 1) return 1;
    if (netProtocol != 1 && netProtocol != 2) return 2;

    char *line;
    int length = asprintf(&line, "%d,%d,%d,%d,%d,%d,%d,%d,%d,%d,%d,%d,%d,%s\n", netProtocol,
                          areaWidth, areaHeight, uid, ledColor, showType, moveSpeed, stopTime,
                          fontColor, fontStyle, fontSize, updateStyle, powerOffSave, text);
    if (length < 0) return 3;

    int result = 3;
    int s = socket(AF_INET, netProtocol == 1 ? SOCK_DGRAM : SOCK_STREAM, 0);
    if (s >= 0) {
        if (connect(s, (struct sockaddr *)&card, sizeof card) == 0
            && send(s, line, length, 0) == length)
            result = 0;
        close(s);
    }
    free(line);
    return result;
}
