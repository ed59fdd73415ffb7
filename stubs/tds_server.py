"""Stand-in for the POS's SQL Server (the POS itself is not rebuilt): speaks enough TDS 7.4 on
127.0.0.1 for Mono's SqlClient (pre-login without encryption, login, SQL batches and sp_executesql
RPC calls) and runs each statement on the stand-ins' SQLite file. Prints every statement."""
import os, socketserver, sqlite3, struct
from decimal import Decimal

sqlite3.register_converter('DECIMAL', lambda b: Decimal(b.decode()))
COLLATION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])  # SQL_Latin1_General_CP1_CI_AS


def connect(path):
    """Opens the SQLite file, seeding it from pos.sql when it is new."""
    new = not os.path.exists(path)
    db = sqlite3.connect(path, detect_types=sqlite3.PARSE_DECLTYPES, isolation_level=None, timeout=10, check_same_thread=False)
    if new:
        db.executescript(open(os.path.join(os.path.dirname(__file__), 'pos.sql'), encoding='utf-8').read())
    return db


def b_varchar(s):
    return bytes([len(s)]) + s.encode('utf-16-le')


def token(kind, body):
    return bytes([kind]) + struct.pack('<H', len(body)) + body


def done(kind, status, count, command=0xC1):
    return struct.pack('<BHHQ', kind, status, command, count)


PRELOGIN = b'\x00\x00\x0b\x00\x06\x01\x00\x11\x00\x01\xff' + bytes([16, 0, 0, 0, 0, 0]) + b'\x02'  # VERSION; ENCRYPTION not supported
LOGIN = (token(0xE3, b'\x01' + b_varchar('POS') + b_varchar('master'))
         + token(0xE3, b'\x07\x05' + COLLATION + b'\x00')
         + token(0xAD, b'\x01\x74\x00\x00\x04' + b_varchar('pos-stub') + bytes([16, 0, 0, 0]))
         + done(0xFD, 0, 0, 0))


def column(values):
    """TYPE_INFO, value encoder and NULL marker of a result column, chosen by its values."""
    v = next((x for x in values if x is not None), '')
    if isinstance(v, int):
        return b'\x26\x04', lambda x: b'\x04' + struct.pack('<i', x), b'\x00'
    if isinstance(v, float):
        return b'\x6d\x08', lambda x: b'\x08' + struct.pack('<d', x), b'\x00'
    if isinstance(v, Decimal):
        scale = max([0] + [-x.as_tuple().exponent for x in values if x is not None])
        return bytes([0x6A, 17, 38, scale]), lambda x: bytes([17, x >= 0]) + abs(int(x.scaleb(scale))).to_bytes(16, 'little'), b'\x00'
    return b'\xe7\x40\x1f' + COLLATION, lambda x: struct.pack('<H', len(str(x)) * 2) + str(x).encode('utf-16-le'), b'\xff\xff'


def rpc_call(p):
    """The statement and the parameters of an sp_executesql RPC."""
    i = struct.unpack_from('<I', p)[0]
    i += 4 if p[i:i + 2] == b'\xff\xff' else 2 + 2 * struct.unpack_from('<H', p, i)[0]
    i += 2
    values = []
    while i < len(p):
        n = p[i]
        name = p[i + 1:i + 1 + 2 * n].decode('utf-16-le')
        i += 2 + 2 * n
        kind = p[i]
        if kind == 0x26:
            n = p[i + 2]
            value = int.from_bytes(p[i + 3:i + 3 + n], 'little', signed=True) if n else None
            i += 3 + n
        elif kind == 0xE7:
            n = struct.unpack_from('<H', p, i + 8)[0]
            value = None if n == 0xFFFF else p[i + 10:i + 10 + n].decode('utf-16-le')
            i += 10 + (0 if n == 0xFFFF else n)
        else:
            raise ValueError('parameter type 0x%02x is not supported' % kind)
        values.append((name, value))
    return values[0][1], {name.lstrip('@'): value for name, value in values[2:]}


def answer(db, kind, p):
    rpc = kind == 0x03
    try:
        if rpc:
            sql, params = rpc_call(p)
        else:
            sql, params = p[struct.unpack_from('<I', p)[0]:].decode('utf-16-le'), {}
        print('tds:', sql, params, flush=True)
        cur = db.execute(sql, params)
        rows = cur.fetchall()
    except Exception as e:
        text = str(e)
        error = struct.pack('<iBBH', 50000, 1, 16, len(text)) + text.encode('utf-16-le') + b_varchar('pos-stub') + b_varchar('') + struct.pack('<i', 1)
        print('tds: error', text, flush=True)
        return token(0xAA, error) + done(0xFE if rpc else 0xFD, 2, 0)
    out = b''
    count, command = max(cur.rowcount, 0), 0xC1 if cur.description else 0xC5
    if cur.description:
        columns = [column([r[c] for r in rows]) for c in range(len(cur.description))]
        out += b'\x81' + struct.pack('<H', len(columns)) + b''.join(
            struct.pack('<IH', 0, 1) + info + b_varchar(d[0]) for (info, _, _), d in zip(columns, cur.description))
        for r in rows:
            out += b'\xd1' + b''.join(null if v is None else encode(v) for v, (_, encode, null) in zip(r, columns))
        count = len(rows)
    if rpc:
        return out + done(0xFF, 0x10, count, command) + b'\x79' + struct.pack('<i', 0) + done(0xFE, 0, 0, 0xE0)
    return out + done(0xFD, 0x10, count, command)


class Handler(socketserver.StreamRequestHandler):
    def handle(self):
        db = connect(self.server.path)
        while True:
            kind, payload = None, b''
            while True:
                header = self.rfile.read(8)
                if len(header) < 8:
                    return
                kind, status, length = struct.unpack('>BBH', header[:4])
                payload += self.rfile.read(length - 8)
                if status & 1:
                    break
            out = {0x12: PRELOGIN, 0x10: LOGIN, 0x06: done(0xFD, 0x20, 0)}.get(kind) or answer(db, kind, payload)
            for i in range(0, len(out), 4088):
                chunk = out[i:i + 4088]
                self.request.sendall(struct.pack('>BBHHBB', 4, i + 4088 >= len(out), len(chunk) + 8, 0, 1, 0) + chunk)


def server(port, path):
    tds = socketserver.ThreadingTCPServer(('127.0.0.1', port), Handler)
    tds.daemon_threads = True
    tds.path = path
    return tds
