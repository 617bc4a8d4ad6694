#!/usr/bin/env python3
"""Stand-in for an STN11xx OBD adapter (ELM327 compatible) on a pseudo-terminal.

It opens a pty, prints the device path the program is to use as its port, and answers the
commands the program sends as the adapter does: each reply ends with a carriage return, a blank
line and the '>' prompt; echo stays on until ATE0. Every line it receives is written to its
standard output. ATMA streams the frames of --frames (one a line: identifier, then the data
bytes, space separated) with short pauses, until a character arrives; it then prints STOPPED
and returns to the prompt. --elm makes it answer as a plain ELM327, which knows no ST command.
The pty has no baud rate: STBR answers OK and the next empty line answers OK, as after a switch.
"""
import argparse
import os
import pty
import select
import string
import sys
import tty

RESET_ID = 'ELM327 v1.4b'
STN_ID = 'STN1110 v4.2.0'


class Adapter:
    def __init__(self, fd, frames, elm, pause):
        self.fd = fd
        self.frames = frames
        self.elm = elm
        self.pause = pause
        self.echo = True
        self.switching = False
        self.streaming = None
        self.discard = False
        self.pending = b''

    def write(self, text):
        os.write(self.fd, text.encode('ascii'))

    def reply(self, text):
        self.write(text + '\r\r>')

    def command(self, line):
        print(line, flush=True)
        if self.echo:
            self.write(line + '\r')
        code = line.replace(' ', '').upper()
        if self.switching:
            self.switching = False
            if code == '':
                self.reply('OK')
                return
        if code == '':
            self.write('>')
        elif code == 'ATZ':
            self.echo = True
            self.reply('\r' + RESET_ID)
        elif code in ('ATE0', 'ATE1'):
            self.echo = code == 'ATE1'
            self.reply('OK')
        elif code == 'ATMA':
            self.streaming = iter(self.frames)
        elif self.elm and code.startswith('ST'):
            self.reply('?')
        elif code == 'STI':
            self.reply(STN_ID)
        elif code.startswith('STBR') and not code.startswith('STBRT'):
            self.write('OK\r')
            self.switching = True
        elif code.startswith(('AT', 'ST')):
            # Settings: protocol, headers, header, priority, filters, switch timeout.
            self.reply('OK')
        elif len(code) % 2 == 0 and all(c in string.hexdigits for c in code):
            self.reply('NO DATA')
        else:
            self.reply('?')

    def received(self, data):
        if self.streaming is not None:
            # Any character stops the monitor; the rest of its line is dropped.
            self.streaming = None
            self.discard = True
            self.reply('STOPPED')
        self.pending += data
        while b'\r' in self.pending:
            line, self.pending = self.pending.split(b'\r', 1)
            if self.discard:
                self.discard = False
                print(line.decode('ascii', 'replace'), flush=True)
                continue
            self.command(line.decode('ascii', 'replace').strip('\n'))

    def run(self):
        while True:
            timeout = self.pause if self.streaming is not None else None
            ready, _, _ = select.select([self.fd], [], [], timeout)
            if ready:
                self.received(os.read(self.fd, 4096))
            elif self.streaming is not None:
                frame = next(self.streaming, None)
                if frame is not None:
                    self.write(frame + '\r')


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument('--frames', help='text file of the frames ATMA streams')
    parser.add_argument('--elm', action='store_true', help='answer as a plain ELM327')
    parser.add_argument('--pause', type=float, default=0.02, help='seconds between streamed frames')
    args = parser.parse_args()
    frames = []
    if args.frames:
        with open(args.frames) as source:
            frames = [line.strip() for line in source if line.strip()]
    master, slave = pty.openpty()
    # The slave stays open here, so the pty keeps its settings and data while the program
    # closes and reopens the port; raw mode keeps the line discipline from echoing or mapping.
    tty.setraw(slave)
    print(os.ttyname(slave), flush=True)
    Adapter(master, frames, args.elm, args.pause).run()


if __name__ == '__main__':
    sys.exit(main())
