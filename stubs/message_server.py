"""Stand-in for the POS message server (the POS itself is not rebuilt): HTTP on 127.0.0.1 with
the password-grant sign-in at /Token and, at /api/graphql, the mutations that SybenoHttpClient
sends, run on the stand-ins' SQLite file. Prints every request it receives."""
import json, re, secrets, uuid
from decimal import Decimal
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs
from tds_server import connect

USER, PASSWORD, CLIENT_ID = 'admin', 'admin', 'vellatro'


def arguments(text):
    """GraphQL arguments as a dict: quotes the names, then reads it as JSON."""
    quoted = re.sub(r'("(?:[^"\\]|\\.)*")|(\w+)\s*:', lambda m: m.group(1) or '"%s":' % m.group(2), text)
    return json.loads('{' + quoted + '}', parse_float=Decimal)


def mutate(db, name, a):
    if name == 'registerTerminal':
        terminal = str(uuid.uuid4())
        db.execute('INSERT INTO Terminals (Id, User, TicketType, Terminal, Department) VALUES (?, ?, ?, ?, ?)',
                   (terminal, a['user'], a['ticketType'], a['terminal'], a['department']))
        return '{%s}' % terminal
    if name == 'postTicketRefreshMessage':
        return {'id': a['id']}
    row = db.execute('SELECT TicketId FROM Terminals WHERE Id = ?', (a['terminalId'],)).fetchone()
    if row is None:
        raise ValueError('unknown terminal ' + a['terminalId'])
    if name == 'loadTerminalTicket':
        if not db.execute('SELECT 1 FROM Tickets WHERE Id = ? AND IsClosed = 0', (a['ticketId'],)).fetchone():
            raise ValueError('unknown ticket ' + a['ticketId'])
        db.execute('UPDATE Terminals SET TicketId = ? WHERE Id = ?', (a['ticketId'], a['terminalId']))
        return {'id': int(a['ticketId'])}
    ticket = row[0]
    if ticket is None:
        raise ValueError('no ticket is loaded on terminal ' + a['terminalId'])
    if name == 'updateTerminalTicket':
        db.executemany('INSERT INTO TicketTags VALUES (?, ?, ?)', [(ticket, t['tagName'], t['tag']) for t in a['tags']])
    elif name == 'executeAutomationCommandForTerminalTicket':
        db.execute('INSERT INTO AutomationCommands VALUES (?, ?, ?)', (ticket, a['name'], a['value']))
    elif name == 'payTerminalTicket':
        amount = str(a['amount'])
        db.execute('INSERT INTO Payments (TicketId, PaymentTypeName, Description, Amount) VALUES (?, ?, ?, ?)',
                   (ticket, a['paymentTypeName'], a['description'], amount))
        db.execute('UPDATE Tickets SET RemainingAmount = ROUND(RemainingAmount - ?, 2) WHERE Id = ?', (amount, ticket))
    elif name == 'closeTerminalTicket':
        db.execute('UPDATE Tickets SET IsClosed = 1 WHERE Id = ? AND RemainingAmount <= 0', (ticket,))
        db.execute('UPDATE Terminals SET TicketId = NULL WHERE Id = ?', (a['terminalId'],))
    else:
        raise ValueError('unknown mutation ' + name)
    return {'id': ticket}


class Handler(BaseHTTPRequestHandler):
    protocol_version = 'HTTP/1.1'

    def do_POST(self):
        text = self.rfile.read(int(self.headers.get('Content-Length', 0))).decode(self.headers.get_content_charset() or 'utf-8')
        print('http:', self.path, text, flush=True)
        db = connect(self.server.path)
        try:
            if self.path == '/Token':
                form = {k: v[0] for k, v in parse_qs(text).items()}
                if form.get('grant_type') != 'password' or (form.get('username'), form.get('password'), form.get('client_id')) != (USER, PASSWORD, CLIENT_ID):
                    return self.reply(400, {'error': 'invalid_grant'})
                access = secrets.token_hex(16)
                db.execute('INSERT INTO Tokens VALUES (?)', (access,))
                return self.reply(200, {'access_token': access, 'token_type': 'bearer'})
            bearer = self.headers.get('Authorization', '')
            if not bearer.startswith('Bearer ') or not db.execute('SELECT 1 FROM Tokens WHERE Token = ?', (bearer[7:],)).fetchone():
                return self.reply(401, {'error': 'unauthorized'})
            try:
                m = re.search(r'\{\s*(\w+)\s*\((.*)\)', json.loads(text)['query'], re.S)
                self.reply(200, {'data': {m.group(1): mutate(db, m.group(1), arguments(m.group(2)))}})
            except Exception as e:
                self.reply(200, {'errors': [{'message': str(e)}]})
        finally:
            db.close()

    def reply(self, code, body):
        data = json.dumps(body).encode()
        print('http: answer', code, data.decode(), flush=True)
        self.send_response(code)
        self.send_header('Content-Type', 'application/json; charset=utf-8')
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)


def server(port, path):
    http = ThreadingHTTPServer(('127.0.0.1', port), Handler)
    http.path = path
    return http
