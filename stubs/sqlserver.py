# Stand-in for SQL Server: an in-memory SQLite database, built from the .sql files given,
# served over the part of TDS that SqlClient uses for this service.
# Usage: python3 stubs/sqlserver.py PORT FILE.sql...
import socketserver, sqlite3, struct, sys, threading

COLLATION = bytes.fromhex('0904d00034')


def b_varchar(text):
    return bytes([len(text)]) + text.encode('utf-16-le')


def token(kind, body):
    return bytes([kind]) + struct.pack('<H', len(body)) + body


def done(count):
    return b'\xfd' + struct.pack('<HHQ', 0x10, 0xc1, count)


PRELOGIN = bytes([0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xff, 15, 0, 0, 0, 0, 0, 2])
LOGIN = (token(0xad, b'\x01' + bytes.fromhex('74000004') + b_varchar('sqlserver.py') + bytes([15, 0, 0, 0]))
         + token(0xe3, b'\x07\x05' + COLLATION + b'\x00') + done(0))


def parameters(payload):
    i = struct.unpack_from('<I', payload)[0] + 6
    while i < len(payload):
        name = payload[i + 1:i + 1 + 2 * payload[i]].decode('utf-16-le')
        i += 2 * payload[i] + 10
        size = struct.unpack_from('<H', payload, i)[0]
        i += 2
        if size == 0xffff:
            yield name, None
        else:
            yield name, payload[i:i + size].decode('utf-16-le')
            i += size


def execute(payload):
    values = list(parameters(payload))
    with lock:
        cursor = db.execute(values[0][1].replace('WITH (NOLOCK)', ''), {n[1:]: v for n, v in values[2:]})
        rows = cursor.fetchall()
    ints = [bool(rows) and isinstance(rows[0][c], int) for c in range(len(cursor.description))]
    reply = b'\x81' + struct.pack('<H', len(ints))
    for column, is_int in zip(cursor.description, ints):
        reply += struct.pack('<IH', 0, 1) + (b'\x26\x08' if is_int else b'\xe7\x40\x1f' + COLLATION) + b_varchar(column[0])
    for row in rows:
        reply += b'\xd1'
        for value, is_int in zip(row, ints):
            if value is None:
                reply += b'\x00' if is_int else b'\xff\xff'
            elif is_int:
                reply += b'\x08' + struct.pack('<q', value)
            else:
                text = str(value).encode('utf-16-le')
                reply += struct.pack('<H', len(text)) + text
    return reply + done(len(rows))


class Connection(socketserver.StreamRequestHandler):
    def handle(self):
        message = b''
        while True:
            header = self.rfile.read(8)
            if len(header) < 8:
                return
            kind, status, length = struct.unpack('>BBH', header[:4])
            message += self.rfile.read(length - 8)
            if status & 1:
                reply = {0x12: lambda m: PRELOGIN, 0x10: lambda m: LOGIN, 3: execute}[kind](message)
                self.wfile.write(struct.pack('>BBHHBB', 4, 1, len(reply) + 8, 0, 1, 0) + reply)
                message = b''


db = sqlite3.connect(':memory:', check_same_thread=False)
lock = threading.Lock()
for path in sys.argv[2:]:
    with open(path) as f:
        db.executescript(f.read())
socketserver.ThreadingTCPServer.allow_reuse_address = True
socketserver.ThreadingTCPServer.daemon_threads = True
socketserver.ThreadingTCPServer(('127.0.0.1', int(sys.argv[1])), Connection).serve_forever()
