#!/usr/bin/env python3
"""Stand-in for Microsoft SQL Server, which these machines cannot have: a TDS server on 127.0.0.1 that
runs each SQL batch on SQLite and sends back the real result, for SqlAuto.SqlActions.RunASqlQuery.

It speaks as much TDS as Mono's System.Data.SqlClient needs: a pre-login without encryption, a login
as sa with the password given here, and SQL batches. Every column comes back as NVARCHAR text and
NULL as NULL. Each database that a login names is its own SQLite database in memory, made on first
use and kept while this runs.

    python3 stubs/sqlserver.py [PORT] PASSWORD      (PORT: 1433 by default; 0 takes a free one)

It prints "listening on 127.0.0.1:PORT" once it takes connections.
"""
import socketserver
import sqlite3
import struct
import sys
import threading

DATABASES = {}
LOCK = threading.Lock()
COLLATION = b'\x09\x04\xd0\x00\x34'  # Latin1_General_CI_AS
PASSWORD = None


def b_varchar(text):
    data = text.encode('utf-16-le')
    return bytes([len(data) // 2]) + data


def us_varchar(text):
    data = text.encode('utf-16-le')
    return struct.pack('<H', len(data) // 2) + data


def token(kind, body):
    return struct.pack('<BH', kind, len(body)) + body


def done(status=0, count=0):
    """DONE: status bits 0x01 more results follow, 0x02 error, 0x10 the count is valid."""
    return struct.pack('<BHHQ', 0xFD, status, 0, count)


def error(number, message, severity=16):
    return token(0xAA, struct.pack('<iBB', number, 1, severity) + us_varchar(message)
                 + b_varchar('AutoTest') + b_varchar('') + struct.pack('<i', 1))


def field(data, at):
    """A LOGIN7 variable field: its offset and length in characters stand at `at`."""
    offset, length = struct.unpack_from('<HH', data, at)
    return data[offset:offset + 2 * length]


def statements(sql):
    """The batch split at each ';' that ends a complete SQLite statement."""
    part = ''
    for piece in sql.split(';'):
        part += piece + ';'
        if sqlite3.complete_statement(part):
            if part.strip('; \t\r\n'):
                yield part
            part = ''
    if part.strip('; \t\r\n'):
        yield part


def result(cursor):
    rows = cursor.fetchall()
    out = struct.pack('<BH', 0x81, len(cursor.description))
    for column in cursor.description:
        out += struct.pack('<IHBH', 0, 1, 0xE7, 8000) + COLLATION + b_varchar(column[0])
    for row in rows:
        out += b'\xd1'
        for value in row:
            data = None if value is None else str(value).encode('utf-16-le')
            out += b'\xff\xff' if data is None else struct.pack('<H', len(data)) + data
    return out + done(0x11, len(rows))


class Session(socketserver.BaseRequestHandler):
    packet_size = 4096
    database = None

    def receive(self):
        """One message: its packets' payloads up to the one whose status marks the end."""
        kind, payload = None, b''
        while True:
            header = self.exactly(8)
            if header is None:
                return None, None
            kind, status, length = struct.unpack('>BBH', header[:4])
            payload += self.exactly(length - 8) or b''
            if status & 0x01:
                return kind, payload

    def exactly(self, count):
        data = b''
        while len(data) < count:
            chunk = self.request.recv(count - len(data))
            if not chunk:
                return None
            data += chunk
        return data

    def send(self, payload):
        size = self.packet_size - 8
        for number, at in enumerate(range(0, len(payload), size)):
            chunk = payload[at:at + size]
            last = at + size >= len(payload)
            self.request.sendall(struct.pack('>BBHHBB', 0x04, 1 if last else 0, len(chunk) + 8, 0, number + 1, 0) + chunk)

    def handle(self):
        while True:
            kind, data = self.receive()
            if kind is None:
                return
            if kind == 0x12:
                # VERSION and ENCRYPTION 2 (not supported), so the login comes in the clear.
                self.send(struct.pack('>BHHBHHB', 0, 11, 6, 1, 17, 1, 0xFF) + bytes([16, 0, 0, 0, 0, 0, 2]))
            elif kind == 0x10:
                if not self.login(data):
                    return
            elif kind == 0x01:
                self.send(self.batch(data))

    def login(self, data):
        user = field(data, 40).decode('utf-16-le')
        # LOGIN7 scrambles the password: each byte has its nibbles swapped, then is XORed with 0xA5.
        password = bytes(((b ^ 0xA5) << 4 & 0xF0) | (b ^ 0xA5) >> 4 for b in field(data, 44)).decode('utf-16-le')
        if user != 'sa' or password != PASSWORD:
            self.send(error(18456, "Login failed for user '%s'." % user, 14) + done(0x02))
            return False
        self.database = field(data, 68).decode('utf-16-le')
        old, self.packet_size = self.packet_size, struct.unpack_from('<I', data, 8)[0]
        self.send(token(0xAD, bytes([1]) + data[4:8][::-1] + b_varchar('AutoTest SQL stand-in') + bytes([16, 0, 0, 0]))
                  + token(0xE3, bytes([4]) + b_varchar(str(self.packet_size)) + b_varchar(str(old)))
                  + done())
        return True

    def batch(self, data):
        sql = data[struct.unpack_from('<I', data)[0]:].decode('utf-16-le')
        out = b''
        with LOCK:
            if self.database not in DATABASES:
                DATABASES[self.database] = sqlite3.connect(':memory:', isolation_level=None, check_same_thread=False)
            try:
                for statement in statements(sql):
                    cursor = DATABASES[self.database].execute(statement)
                    out += done(0x01) if cursor.description is None else result(cursor)
            except sqlite3.Error as e:
                return out + error(50000, str(e)) + done(0x02)
        return out + done()


if __name__ == '__main__':
    if len(sys.argv) not in (2, 3):
        sys.exit('usage: sqlserver.py [PORT] PASSWORD')
    PASSWORD = sys.argv[-1]
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    socketserver.ThreadingTCPServer.daemon_threads = True
    server = socketserver.ThreadingTCPServer(('127.0.0.1', int(sys.argv[1]) if len(sys.argv) == 3 else 1433), Session)
    print('listening on 127.0.0.1:%d' % server.server_address[1], flush=True)
    server.serve_forever()
